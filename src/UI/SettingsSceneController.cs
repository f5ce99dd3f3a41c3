/*
 * Settings screen that copies the stored settings into its widgets on Start and writes changes
 * back. Sound, difficulty and controls go into GameManager.instance.Settings as soon as they
 * change. The player name is only copied, and SaveSettings called, when leaving through the
 * overridden PlayButtonClick or ExitButtonClick. The left and up swipes call the base methods and
 * so skip that save; the right swipe opens level selection.
 */
namespace Assets.Scripts.UI
{
    using System.Collections.Generic;
    using Assets.Scripts.Common;
    using UnityEngine;
    using UnityEngine.UI;

    public class SettingsSceneController : SceneController
    {

        public InputField NameField;

        public Text LevelText;

        public Text HighScoreValueText;

        public Button SoundButtonOn;

        public Button SoundButtonOff;

        public Dropdown DifficultyDropdown;

        public Dropdown ControlsDropdown;

        public Image PlayerImage;

        public List<Sprite> Images;

        #region Methods

        private void Start()
        {
            var settings = GameManager.instance.Settings;

            // Only one of the two sound buttons is visible, the one matching the current mode, and
            // the click handlers swap them.
            SoundButtonOn.gameObject.SetActive(settings.SoundMode == SoundMode.SoundOn);
            SoundButtonOff.gameObject.SetActive(settings.SoundMode == SoundMode.SoundOff);
            NameField.text = settings.PlayerName;
            LevelText.text = settings.LastLevel.ToString();
            HighScoreValueText.text = settings.HighScore.ToString();
            // Option index and enum value are used interchangeably, here and in the change
            // handlers, so each dropdown's options must be listed in enum order.
            DifficultyDropdown.value = (int)settings.Difficulty;
            ControlsDropdown.value = (int)settings.Controls;

            // Start also copies the saved last level into the current Score object.
            GameManager.instance.Score.Level = settings.LastLevel;

            // The sprite list is indexed by the player type's numeric value, so it needs one
            // sprite per type, in enum order.
            PlayerImage.sprite = Images[(int)GameManager.instance.Settings.PlayerType];
        }


        private void Update()
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                ExitButtonClick();
            }
        }

        public override void onLeft()
        {
            base.PlayButtonClick();
        }

        public override void onRight()
        {
            SelectLevelButtonClick();
        }

        public override void onUp()
        {
            base.ExitButtonClick();
        }

        public void SelectLevelButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.SelectLevel();
        }

        public void StoreButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.Store();
        }

        public override void PlayButtonClick()
        {
            SaveSettings();
            base.PlayButtonClick();
        }

        public override void ExitButtonClick()
        {
            SaveSettings();
            base.ExitButtonClick();
        }

        /// <summary>
        /// Only PlayerName is copied from a widget here; the other values were already stored on
        /// change. Then SaveSettings is called on the whole settings object.
        /// </summary>
        private void SaveSettings()
        {
            var settings = GameManager.instance.Settings;

            settings.PlayerName = NameField.text;
            settings.SaveSettings();
        }

        /// <summary>
        /// The button shown while sound is on turns sound off: it hides itself, shows the off
        /// button and stores SoundOff, after the click sound has been requested.
        /// </summary>
        public void SoundOnButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            SoundButtonOn.gameObject.SetActive(false);
            SoundButtonOff.gameObject.SetActive(true);
            GameManager.instance.Settings.SoundMode = SoundMode.SoundOff;
        }

        public void SoundOffButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            SoundButtonOn.gameObject.SetActive(true);
            SoundButtonOff.gameObject.SetActive(false);
            GameManager.instance.Settings.SoundMode = SoundMode.SoundOn;
        }

        public void DifficultyDropdownChanged()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.Settings.Difficulty = (Difficulties)DifficultyDropdown.value;
        }

        public void ControlsDropdownChanged()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.Settings.Controls = (Controls)ControlsDropdown.value;
        }

        #endregion
    }
}
