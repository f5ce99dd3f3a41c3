/*
 * Game-over screen that plays the game-over sound and ignores menu, restart and exit actions until
 * more than half a second of game time has passed. The activate flag gates each override before it
 * calls the base SceneController action.
 */
using UnityEngine;
using Assets.Scripts.Common;

namespace Assets.Scripts.UI
{
    public class GameOverSceneController : SceneController
    {
        float startTime;
        bool activate;
        void Awake()
        {
            startTime = 0;
        }

        void Start()
        {
            SoundManagerController.instance.PlaySound(Sounds.GameOver);
        }

        void Update()
        {
            if (!activate)
            {
                // Both branches add this frame's deltaTime. Time.deltaTime follows Time.timeScale,
                // so the half second is counted in scaled game time; at 60 frames per second the
                // flag turns on around the 31st frame.
                if (startTime == 0)
                {
                    startTime = Time.deltaTime;
                }
                else
                {
                    startTime += Time.deltaTime;
                }

                if (startTime > 0.5f)
                {
                    activate = true;
                }
            }

            // Home and Menu go to the menu and Escape goes to exit, but all three still pass the
            // activate check in the overrides.
            if (Input.GetKey(KeyCode.Home))
            {
                MenuButtonClick();
            }

            //Fixin back button for Android
            if (Input.GetKey(KeyCode.Escape))
            {
                ExitButtonClick();
            }

            //Fixin menu for Android
            if (Input.GetKey(KeyCode.Menu))
            {
                MenuButtonClick();
            }
        }

        public override void onLeft()
        {
            if (!activate) return;
        }

        public override void onRight()
        {
            if (!activate) return;
        }

        public override void onUp()
        {
            if (!activate) return;
        }

        public override void MenuButtonClick()
        {
            if (!activate) return;
            base.MenuButtonClick();
        }

        public override void RestartButtonClick()
        {
            if (!activate) return;
            base.RestartButtonClick();
        }

        public override void ExitButtonClick()
        {
            if (!activate) return;
            base.ExitButtonClick();
        }

        public override void OnBackButtonClick()
        {
            
        }
    }
}
