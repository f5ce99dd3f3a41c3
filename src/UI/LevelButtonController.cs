/*
 * One level-select button. On Start it uses the saved MaxLevel to decide whether the level is
 * unlocked, shows either the lock or the earned stars, and tints itself if its group marked it
 * selected. A click on an unlocked level stores it as LastLevel, tints the button and tells the
 * group, which then clears the previous selection through UnSelected.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    public class LevelButtonController : MonoBehaviour
    {
        public Text ButtonText;

        public Image LockImage;

        public Image ImageStar1;
        public Image ImageStar2;
        public Image ImageStar3;
        public Image ImageStarEmpty1;
        public Image ImageStarEmpty2;
        public Image ImageStarEmpty3;

        public int Level;
        bool _enabled;

        public GroupButtonsController PanelButtonsController;
        public bool IsSelected;

        void Start()
        {
            // Level 1 stays open even when MaxLevel is 0. Otherwise every level up to MaxLevel is
            // open; for example, MaxLevel 4 unlocks levels 1 to 4.
            if(GameManager.instance.Settings.MaxLevel == 0 && Level == 1)
            {
                _enabled = true;
            }
            else
            {
                _enabled = GameManager.instance.Settings.MaxLevel >= Level;
            }
            
            LockImage.gameObject.SetActive(!_enabled);

            this.GetComponent<Button>().interactable = _enabled;

            SetStarVisible();

            ButtonText.text = string.Format("{0}\nLevel", this.Level);

            // The group sets IsSelected right after instantiating the button, which happens before
            // this Start runs.
            if (IsSelected)
            {
                Image image = this.GetComponent<Image>();
                image.color = new Color(111f / 255, 70f / 255, 142f / 255); 
            }
        }

        public void SetStarVisible()
        {
            if(_enabled)
            {
                // Stars follow the stored result. A result of 2 shows full stars 1 and 2 and an
                // empty third star; a result of 0 shows three empty stars.
                int result = GameManager.instance.Settings.GetStarCount(Level);
                SetVisibleStar(result >= 1, ImageStar1, ImageStarEmpty1);
                SetVisibleStar(result >= 2, ImageStar2, ImageStarEmpty2);
                SetVisibleStar(result >= 3, ImageStar3, ImageStarEmpty3);
            }
            else
            {
                ImageStar1.gameObject.SetActive(false);
                ImageStarEmpty1.gameObject.SetActive(false);
                ImageStar2.gameObject.SetActive(false);
                ImageStarEmpty2.gameObject.SetActive(false);
                ImageStar3.gameObject.SetActive(false);
                ImageStarEmpty3.gameObject.SetActive(false);
            }
        }        

        void SetVisibleStar(bool visible, Image fullStar, Image emptyStar)
        {
            fullStar.gameObject.SetActive(visible);
            emptyStar.gameObject.SetActive(!visible);
        }

        public void ButtonClick()
        {
            if (!_enabled) return;

            SoundManagerController.instance.PlaySound(Sounds.Click);

            // Stored in memory only; GameSettings writes LastLevel to PlayerPrefs in SaveSettings.
            GameManager.instance.Settings.LastLevel = this.Level;
            Image image = this.GetComponent<Image>();
            image.color = new Color(111f / 255, 70f / 255, 142f / 255);
                      
            PanelButtonsController.UnselectButton(this);
        }

        public void UnSelected()
        {
            if (!_enabled) return;
            Image image = this.GetComponent<Image>();
            image.color = new Color(1f, 1f, 1f);
        }
    }
}
