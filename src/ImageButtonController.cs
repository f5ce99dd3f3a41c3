/*
 * Drives one image button with a cover side and a type side. It starts Closed with the cover
 * showing, and a click opens it only if the shared WorkPanelController accepts it through
 * SetOpenedButton. Other code sets State back to Closed or to End. OnGUI then shows the cover
 * again and resets the grey tint left by the click.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets.Scripts.Common;

namespace Assets.Scripts
{
    public class ImageButtonController : MonoBehaviour
    {
        public Image TypeImage;
        public Image CoverImage;
        public int Type;
        public ButtonState State;

        Button _button;
        public WorkPanelController WorkPanelController;

        void Start()
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(OnButtonClick);
            State = ButtonState.Closed;
            CoverImage.gameObject.SetActive(true);
            TypeImage.gameObject.SetActive(false);
        }

        public void SetImages(Sprite typeSprite, Sprite coverSprite)
        {
            // The cover sprite goes on the Button's target Image, and the type sprite goes on the
            // TypeImage child.
            GetComponent<Button>().image.sprite = coverSprite;
            TypeImage.sprite = typeSprite;
        }

        /// <summary>
        /// Runs on every GUI event, so a State set to Closed from outside shows the cover again
        /// within a frame.
        /// </summary>
        void OnGUI()
        {
            if(State == ButtonState.Closed)
            {
                CoverImage.gameObject.SetActive(true);
                TypeImage.gameObject.SetActive(false);
            }

            if(State == ButtonState.Closed || State == ButtonState.End)
            {
                Image img = GetComponent<Image>();
                img.color = new Color(1, 1, 1);
            }
        }

        public void OnButtonClick()
        {
            if (State == ButtonState.Opened) return;
            if (State == ButtonState.End) return;

            // A false reply vetoes the click and leaves the state and tint unchanged.
            if (!WorkPanelController.SetOpenedButton(this)) return;

            if(State == ButtonState.Closed)
            {
                State = ButtonState.Opened;
            }
            else
            {
                State = ButtonState.Closed;
            }

            CoverImage.gameObject.SetActive(State == ButtonState.Closed);
            TypeImage.gameObject.SetActive(State == ButtonState.Opened);

            Image img = GetComponent<Image>();
            img.color = new Color(148f / 255f, 142f / 255, 142f / 255);
        }
    }
}
