namespace Assets.Scripts.UI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class PlayerTypePanelController : MonoBehaviour
    {
        public Image LockImage;

        public Image TypeImage;

        public Button LeftButton;

        public Button RightButton;

        public List<Sprite> TypeImages;

        int currencPlayerType;

        // Use this for initialization
        void Start()
        {
            try
            {
                // If the settings can't be read, the first look is used.
                currencPlayerType = (int)GameManager.instance.Settings.PlayerType;
            }
            catch (Exception)
            {
                currencPlayerType = 0;
            }

            LeftButton.interactable = currencPlayerType != 0; ;
            RightButton.interactable = currencPlayerType < TypeImages.Count - 1;
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void LeftButtonClick()
        {
            currencPlayerType--;
            TypeImage.sprite = TypeImages[currencPlayerType];
            LeftButton.interactable = currencPlayerType != 0;
            // The buttons switch off at the ends of TypeImages. For example, with 4 images index 0
            // disables Left and index 3 disables Right.
            RightButton.interactable = currencPlayerType < TypeImages.Count - 1;
        }

        public void RightButtonClick()
        {
            currencPlayerType++;
            TypeImage.sprite = TypeImages[currencPlayerType];
            LeftButton.interactable = currencPlayerType != 0;
            RightButton.interactable = currencPlayerType < TypeImages.Count - 1;
        }
    }
}
