/*
 * Steps through a list of player-type sprites with left and right buttons and shows the sprite at
 * the current index. The index starts from the saved player type. After every move, both buttons
 * are enabled or disabled so the index stays within 0..TypeImages.Count-1.
 */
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

        int currentPlayerType;

        // Use this for initialization
        void Start()
        {
            // If reading the saved type throws, the exception is swallowed and the panel starts at
            // index 0.
            try
            {
                currentPlayerType = (int)GameManager.instance.Settings.PlayerType;
            }
            catch (Exception)
            {
                currentPlayerType = 0;
            }

            // Start does not set TypeImage.sprite, so the scene's own sprite shows until the first
            // click. For example, with 3 sprites and saved type 2, Right is disabled (2 < 2 is
            // false) and Left is enabled.
            LeftButton.interactable = currentPlayerType != 0;
            RightButton.interactable = currentPlayerType < TypeImages.Count - 1;
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// This can only be clicked while the index is above 0, because LeftButton is disabled at
        /// 0.
        /// </summary>
        public void LeftButtonClick()
        {
            currentPlayerType--;
            TypeImage.sprite = TypeImages[currentPlayerType];
            LeftButton.interactable = currentPlayerType != 0;
            RightButton.interactable = currentPlayerType < TypeImages.Count - 1;
        }

        public void RightButtonClick()
        {
            currentPlayerType++;
            TypeImage.sprite = TypeImages[currentPlayerType];
            LeftButton.interactable = currentPlayerType != 0;
            RightButton.interactable = currentPlayerType < TypeImages.Count - 1;
        }
    }
}
