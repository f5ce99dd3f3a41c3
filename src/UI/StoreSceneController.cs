/*
 * Store carousel over the player-type sprites, with the current type in the middle and its
 * neighbours on either side. Moving left or right wraps the index and calls SetImages, which
 * refreshes the images, lock overlays, buy button and points total. When the shown type is already
 * unlocked, SetImages also makes it the selected player type. Buying deducts the price from
 * AllPoints, unlocks the type and refreshes again, which therefore selects it.
 */
namespace Assets.Scripts.UI
{
    using Assets.Scripts.Common;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class StoreSceneController : SceneController
    {
        public Image LeftImage;

        public Image RightImage;

        public Image CurrentImage;

        public Image LeftLockImage;

        public Image RightLockImage;

        public Image CurrentLockImage;

        public List<Sprite> Images;

        public Text PriceText;

        public Text AllPointsText;

        public Button BuyButton;

        int _currentPlayerType;
        int _currentPrice;

        /// <summary>
        /// Price by player-type index: type 0 is free, then 200 rising by 100 per type. It has ten
        /// entries and is indexed over the range of Images, so Images can hold at most ten sprites.
        /// </summary>
        private List<int> _prices = new List<int>() { 0, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };


        // Use this for initialization
        void Start()
        {
            _currentPlayerType = (int)GameManager.instance.Settings.PlayerType;
            SetImages();
            AllPointsText.text = GameManager.instance.Settings.AllPoints.ToString();

            // SetImages already sets the price for locked types. For an unlocked type this value
            // is unused, because the buy button is hidden.
            _currentPrice = _prices[_currentPlayerType];
        }

        void OnGUI()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                MenuButtonClick();
            }

            if (Input.GetKey(KeyCode.Menu))
            {
                MenuButtonClick();
            }
        }

        private void SetImages()
        {
            // The left neighbour wraps explicitly: with 5 sprites, current 0 gives left 4.
            int left = 0;
            int right = 0;

            if (_currentPlayerType != 0)
            {
                left = _currentPlayerType - 1;
            }
            else
            {
                left = Images.Count - 1;
            }

            // The right neighbour wraps through its initial 0: with 5 sprites, current 4 gives
            // right 0 and left 3.
            if (_currentPlayerType != Images.Count - 1)
            {
                right = _currentPlayerType + 1;
            }

            RightImage.sprite = Images[right];
            LeftImage.sprite = Images[left];

            RightLockImage.gameObject.SetActive(!GameManager.instance.Settings.CheckPlayerTypeAvailable((PlayerTypes)right));
            LeftLockImage.gameObject.SetActive(!GameManager.instance.Settings.CheckPlayerTypeAvailable((PlayerTypes)left));

            CurrentImage.sprite = Images[_currentPlayerType];

            // Browsing onto an unlocked type selects it in the settings at once, with no separate
            // confirm step.
            if (GameManager.instance.Settings.CheckPlayerTypeAvailable((PlayerTypes)_currentPlayerType))
            {
                GameManager.instance.Settings.PlayerType = (PlayerTypes)_currentPlayerType;
                CurrentLockImage.gameObject.SetActive(false);

                BuyButton.gameObject.SetActive(false);

                PriceText.gameObject.SetActive(false);
            }
            else
            {
                CurrentLockImage.gameObject.SetActive(true);

                BuyButton.gameObject.SetActive(true);
                // Buy is shown but disabled when the player cannot afford it, for example 150
                // points against a price of 200.
                BuyButton.interactable = GameManager.instance.Settings.AllPoints >= _prices[_currentPlayerType];

                _currentPrice = _prices[_currentPlayerType];

                PriceText.gameObject.SetActive(true);
                PriceText.text = _currentPrice.ToString();
            }

            AllPointsText.text = GameManager.instance.Settings.AllPoints.ToString();
        }

        public void LeftButtonClick()
        {
            _currentPlayerType--;

            // Stepping left from index 0 wraps to the last index.
            if (_currentPlayerType < 0)
            {
                _currentPlayerType = Images.Count - 1;
            }

            SetImages();
        }

        public void RightButtonClick()
        {
            _currentPlayerType++;

            if (_currentPlayerType == Images.Count)
            {
                _currentPlayerType = 0;
            }

            SetImages();
        }

        public void BuyButtonClick()
        {
            // Nothing changes when the balance is short. For example, 500 points buying a
            // 300-point type leaves 200, and SetImages then selects the new type and hides Buy.
            if (GameManager.instance.Settings.AllPoints >= _currentPrice)
            {
                GameManager.instance.Settings.AllPoints -= _currentPrice;
                GameManager.instance.Settings.SetPlayerTypeAvailable((PlayerTypes)_currentPlayerType);
                AllPointsText.text = GameManager.instance.Settings.AllPoints.ToString();

                SetImages();
            }
        }
    }
}
