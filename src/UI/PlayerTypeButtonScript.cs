/*
 * Keeps a player-type button's selected and lock overlays in step with two flags. Start applies
 * any flag values set before it ran, and after that each property setter updates its overlay
 * immediately.
 */
namespace Assets.Scripts.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class PlayerTypeButtonScript : MonoBehaviour
    {

        private bool _isSelected;

        private bool _isLock;

        public Button Button;

        public Image TypeImage;

        public Image SelectedImage;

        public Image LockImage;

        // Use this for initialization
        void Start()
        {
            // Start enables the Button component but leaves interactable alone, so a lock set
            // before Start still blocks clicks.
            Button.enabled = true;
            LockImage.gameObject.SetActive(_isLock);
            SelectedImage.gameObject.SetActive(_isSelected);
        }

        // Update is called once per frame
        void Update()
        {

        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set {
                SelectedImage.gameObject.SetActive(value);
                _isSelected = value;
            }
        }

        public bool IsLock
        {
            get { return _isLock; }
            // Locking also turns off interaction, so a locked type cannot be clicked, and
            // unlocking turns it back on.
            set
            {
                _isLock = value;
                Button.interactable = !value;
                LockImage.gameObject.SetActive(value);
            }
        }
    }
}
