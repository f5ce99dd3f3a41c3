/*
 * In-level HUD that holds the game paused on a start panel, then drives pause, resume, sound
 * toggle, skip and menu actions through the GameManager singleton. Start sets Time.timeScale to 0.
 * Only StartButtonClick, ResumeButtonClick and SkipButtonClick set it back to 1, and
 * PauseButtonClick stops it again. Each pause or resume changes the GameManager state, the time
 * scale and the pause group's visibility together. The points label follows Score.Points by
 * polling in OnGUI. ShowSkipButton starts the end-of-level display.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets.Scripts.Common;

namespace Assets.Scripts.UI
{
    public class GameGUIController : MonoBehaviour
    {
        public Button PlayButton;
        public Button MenuButton;
        public Button SkipButton;

        public Button SoundButtonOn;
        public Button SoundButtonOff;

        public GameObject PausePanel;

        public Text PauseTextLabel;

        public GameObject StartPanel;

        public Text PointsValueLabel;
        public Text LevelValueLabel;

        public Image ImageStar1;
        public Image ImageStar2;
        public Image ImageStar3;

        public Text EndLevelPointTextLabel;
        public Text EndLevelScoreTextLabel;

        public Image EndStar;
        public Text HighScoreText;

        /// <summary>
        /// Last points value shown, so the label is rewritten only when the score changes.
        /// </summary>
        int points;
        int live;
        int bullet;

        void Start()
        {
            points = 0;
            live = 0;
            bullet = 0;            
            
            // Update and OnGUI still run at time scale 0, so the start panel buttons and the keys
            // keep working while play is frozen.
            Time.timeScale = 0;            

            // Any failure reading the game manager or playing the sound jumps to the catch, which
            // only sets the level label to 1. The remaining steps of the try block, such as the
            // sound button setup, are then skipped.
            try
            {
                LevelValueLabel.text = GameManager.instance.Score.Level.ToString();
                StartPanel.SetActive(GameManager.instance.Settings.ShowHelp);

                SoundButtonOn.gameObject.SetActive(GameManager.instance.Settings.SoundMode == SoundMode.SoundOn);
                SoundButtonOff.gameObject.SetActive(GameManager.instance.Settings.SoundMode == SoundMode.SoundOff);
                live = GameManager.instance.Score.Live;
                SoundManagerController.instance.PlaySound(Sounds.Ready);
            }
            catch
            {
                LevelValueLabel.text = 1.ToString();
            }

            SkipButton.gameObject.SetActive(false);            
            HighScoreText.gameObject.SetActive(false);
            SetPauseGroupVisibility(false);
            HideStars();
            GameManager.instance.ShowAds(Screens.NextLevel);
        }

        void HideStars()
        {
            ImageStar1.gameObject.SetActive(false);
            ImageStar2.gameObject.SetActive(false);
            ImageStar3.gameObject.SetActive(false);
            EndLevelPointTextLabel.gameObject.SetActive(false);
            EndLevelScoreTextLabel.gameObject.SetActive(false);
            EndStar.gameObject.SetActive(false);
        }

        void ViewStars()
        {

        }

        void OnGUI()
        {
            try
            {
                // Exceptions are swallowed, so a missing GameManager or score leaves the label
                // unchanged instead of failing on every GUI event.
                if (GameManager.instance.Score.Points != this.points)
                {
                    this.points = GameManager.instance.Score.Points;
                    PointsValueLabel.text = points.ToString();
                }
            }
            catch (Exception) { }
        }

        public void PauseButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);
            GameManager.instance.State = GameState.Pause;
            Time.timeScale = 0;
            GameManager.instance.Pause();
            SetPauseGroupVisibility(true);
        }

        public void ResumeButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);
            GameManager.instance.State = GameState.Running;
            Time.timeScale = 1;
            GameManager.instance.Resume();
            SetPauseGroupVisibility(false);
        }

        /// <summary>
        /// The click plays before sound is switched off, so it is heard.
        /// </summary>
        public void SoundOnButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            SoundButtonOn.gameObject.SetActive(false);
            SoundButtonOff.gameObject.SetActive(true);

            GameManager.instance.Settings.SoundMode = SoundMode.SoundOff;
        }

        /// <summary>
        /// The click is requested while SoundMode is still SoundOff, so PlaySound returns without
        /// playing it.
        /// </summary>
        public void SoundOffBtuunClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            SoundButtonOn.gameObject.SetActive(true);
            SoundButtonOff.gameObject.SetActive(false);

            GameManager.instance.Settings.SoundMode = SoundMode.SoundOn;
        }

        public void MenuButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);
            GameManager.instance.Menu();
        }

        /// <summary>
        /// Hides the help panel and unfreezes time. The Go sound follows the click, and the two
        /// play as overlapping one-shots.
        /// </summary>
        public void StartButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            StartPanel.SetActive(false);            
            Time.timeScale = 1;
            SoundManagerController.instance.PlaySound(Sounds.Go);
            GameManager.instance.State = GameState.Running;
        }

        public void SkipButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);
            // Time.timeScale is global and survives scene changes, so it is restored before
            // LevelUp to avoid the next scene starting frozen.
            Time.timeScale = 1;
            GameManager.instance.LevelUp();
        }

        /// <summary>
        /// Shows the end-of-level score with its star and the skip button. The label shows the
        /// points argument, which is separate from the polled HUD points.
        /// </summary>
        public void ShowSkipButton(int points)
        {
            EndLevelPointTextLabel.gameObject.SetActive(true);
            EndLevelScoreTextLabel.gameObject.SetActive(true);
            EndLevelScoreTextLabel.text = points.ToString();            
            EndStar.gameObject.SetActive(true);
            SkipButton.gameObject.SetActive(true);
        }

        void SetPauseGroupVisibility(bool visible)
        {
            PauseTextLabel.gameObject.SetActive(visible);
            PlayButton.gameObject.SetActive(visible);
            MenuButton.gameObject.SetActive(visible);
            PausePanel.SetActive(visible);
        }

        public void UpButtonClick()
        {

        }

        public void AttackButtonClick()
        {

        }

        void Update()
        {
            if (Input.GetKey(KeyCode.Home))
            {
            }

            //Fixin back button for Android
            if (Input.GetKey(KeyCode.Escape))
            {
                MenuButtonClick();
            }

            //Fixin menu for Android
            if (Input.GetKey(KeyCode.Menu))
            {
                MenuButtonClick();
            }
        }
    }
}
