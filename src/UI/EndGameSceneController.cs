/*
 * Final screen that shows up to three promoted apps from the game manager's ApplicationSettings,
 * plus an optional modal for the first one, each linking to its Play Store page. Start hides all
 * three slots first. It then fills and shows a slot only for an enabled item at index 0, 1 or 2;
 * items past the third are ignored. The click handlers check the filled PromoItem fields before
 * opening a store link. Closing plays a click and calls the game manager's Exit.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Environment;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    public class EndGameSceneController : SceneController
    {
        public Button AppButton1;
        public Button AppButton2;
        public Button AppButton3;

        public Text AppText1;
        public Text AppText2;
        public Text AppText3;

        public GameObject ModalPanel;

        PromoItem _promoItem1;
        PromoItem _promoItem2;
        PromoItem _promoItem3;
        ModalPanelController _modalPanelController;

        float startTime;
        bool exitClicked = false;

        void Start()
        {
            _modalPanelController = ModalPanel.GetComponent<ModalPanelController>();
            // Slots start hidden, so a missing or disabled item leaves its button and caption
            // invisible.
            AppButton1.gameObject.SetActive(false);
            AppText1.gameObject.SetActive(false);
            AppButton2.gameObject.SetActive(false);
            AppText2.gameObject.SetActive(false);
            AppButton3.gameObject.SetActive(false);
            AppText3.gameObject.SetActive(false);

            ApplicationSettings settings = GameManager.instance.ApplicationSettings;
            if(settings.PromoItems.Count == 0)
            {
                // With no promo items the modal is hidden; otherwise it shows only when the first
                // item, whose fields it gets, is enabled.
                ModalPanel.SetActive(false);
            }
            else
            {
                ModalPanel.SetActive(settings.PromoItems[0].Enabled);

                for (int i = 0; i < settings.PromoItems.Count; i++)
                {
                    PromoItem item = settings.PromoItems[i];

                    // A disabled item leaves its field null, so the matching click handler only
                    // plays the click sound.
                    if(i == 0 && item.Enabled)
                    {
                        _promoItem1 = item;
                        SetPromoInfo(AppButton1,AppText1, item);

                        // The modal is filled only here, so it gets data only when the first item
                        // is enabled, which is the same case in which it is shown.
                        _modalPanelController.PackageName = item.PackageName;
                        _modalPanelController.AppText.text = item.AppName;
                        _modalPanelController.AppButton.image.sprite = GetPromoSprite(item.GetImage());
                    }
                    else if(i == 1 && item.Enabled)
                    {
                        _promoItem2 = item;
                        SetPromoInfo(AppButton2, AppText2, item);
                    }
                    else if(i == 2 && item.Enabled)
                    {
                        _promoItem3 = item;
                        SetPromoInfo(AppButton3, AppText3, item);
                    }
                }
            }            
        }

        void Awake() { }

        /// <summary>
        /// Input.GetKey is true on every frame the key is held, so these handlers can run on
        /// several frames in a row.
        /// </summary>
        void Update()
        {
            if (Input.GetKey(KeyCode.Home))
            {
            }

            //Fixin back button for Android
            if (Input.GetKey(KeyCode.Escape))
            {
                CloseButtonClick();
            }

            //Fixin menu for Android
            if (Input.GetKey(KeyCode.Menu))
            {
                MenuButtonClick();
            }
        }

        public void CloseButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);
            GameManager.instance.Exit();
        }

        void SetPromoInfo(Button appButton, Text appText, PromoItem item)
        {
            appButton.gameObject.SetActive(true);
            appButton.image.sprite = GetPromoSprite(item.GetImage());

            appText.gameObject.SetActive(true);
            appText.text = item.AppName;
        }

        Sprite GetPromoSprite(byte[] array)
        {
            // Starts from a 256x256 texture. LoadImage replaces its size and content with the
            // decoded image, and a null array leaves the blank texture. The sprite covers the
            // whole texture and has a centred pivot.
            Texture2D texture = new Texture2D(256, 256);
            if (array != null)
            {
                texture.LoadImage(array);
            }
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        public void App1ButtonClick()
        {
            // The click plays before the null check, so it is heard even when the slot has no
            // item.
            SoundManagerController.instance.PlaySound(Sounds.Click);

            if(_promoItem1 == null) { return; }
            Application.OpenURL(string.Format("market://details?id={0}", _promoItem1.PackageName));
        }

        public void App2ButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            if (_promoItem2 == null) { return; }
            Application.OpenURL(string.Format("market://details?id={0}", _promoItem2.PackageName));
        }

        public void App3ButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            if (_promoItem3 == null) { return; }
            Application.OpenURL(string.Format("market://details?id={0}", _promoItem3.PackageName));
        }
    }
}
