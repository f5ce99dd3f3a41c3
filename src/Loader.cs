/*
 * When placed in a scene, creates the game and sound manager prefabs on Awake if their static
 * instances aren't set yet.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class Loader : MonoBehaviour
    {
        public GameObject gameManager;
        public GameObject soundManager; 

        void Awake()
        {
            if(GameManager.instance == null)
            {
                Instantiate(gameManager);
            }

            if(SoundManagerController.instance == null)
            {
                Instantiate(soundManager);
            }
        }
    }
}
