/*
 * Pause screen controller that maps swipe directions onto the shared button actions from
 * SceneController: left restarts through PlayButtonClick, right returns to the menu and up ends
 * the game. Update polls keys every frame, but only the Menu key acts, quitting the application.
 */
namespace Assets.Scripts.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class PauseSceneController : SceneController
    {
        #region Constructors and Destructors

        public PauseSceneController()
        {
        }

        #endregion

        #region Methods

        private void Awake()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
            if (Input.GetKey(KeyCode.Home))
            {
            }

            if (Input.GetKey(KeyCode.Escape))
            {
            }

            if (Input.GetKey(KeyCode.Menu))
            {
                Application.Quit();
            }
        }

        public override void onLeft()
        {
            PlayButtonClick();
        }

        public override void onRight()
        {
            MenuButtonClick();
        }

        public override void onUp()
        {
            ExitButtonClick();
        }

        #endregion
    }
}
