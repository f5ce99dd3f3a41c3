/*
 * Start screen controller whose Update polls keys every frame: Escape ends the game through
 * ExitButtonClick and the Menu key opens the menu. Left and right swipes are overridden to do
 * nothing.
 */
namespace Assets.Scripts.UI
{
    using UnityEngine;

    public class StartSceneController : SceneController
    {
        #region Constructors and Destructors

        public StartSceneController()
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
            if (Input.GetKey(KeyCode.Escape))
            {
                ExitButtonClick();
            }

            if (Input.GetKey(KeyCode.Menu))
            {
                MenuButtonClick();
            }
        }
        public override void onLeft()
        {

        }

        public override void onRight()
        {

        }

        #endregion
    }
}
