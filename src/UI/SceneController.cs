/*
 * Abstract base for the scene controllers, holding the button handlers that each scene wires to
 * its UI. Every handler plays the click sound before asking the GameManager singleton to change
 * state. It also implements IDirectionListener with empty swipe handlers, which derived scenes
 * override to map gestures onto these same buttons.
 */
namespace Assets.Scripts.UI
{
    using Assets.Scripts.Common;

    using UnityEngine;

    public abstract class SceneController : MonoBehaviour, IDirectionListener
    {

        #region Constructors and Destructors

        protected SceneController()
        {
        }

        #endregion

        #region Public Methods

        public virtual void OnMenuButtonClick()
        {
        }

        public virtual void OnHomeButtonClick()
        {
        }

        public virtual void OnBackButtonClick()
        {
        }

        public virtual void MenuButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.Menu();
        }

        public virtual void PlayButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.RestartGame();
        }

        public virtual void ExitButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.EndGame();
        }

        public void ResumeButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.Resume();
        }

        public void RateAppButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.RateApp();
        }

        public void LeaderboardButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.ShowLeaderBoard();
        }

        /// <summary>
        /// PlayButtonClick and RestartButtonClick both call RestartGame; they exist separately so
        /// each can be overridden on its own.
        /// </summary>
        public virtual void RestartButtonClick()
        {
            SoundManagerController.instance.PlaySound(Sounds.Click);

            GameManager.instance.RestartGame();
        }

        /// <summary>
        /// The four direction handlers do nothing unless a scene overrides them, so an unmapped
        /// swipe is ignored.
        /// </summary>
        public virtual void onLeft()
        {

        }

        public virtual void onRight()
        {

        }

        public virtual void onUp()
        {

        }

        public virtual void onDown()
        {

        }


        #endregion
    }
}
