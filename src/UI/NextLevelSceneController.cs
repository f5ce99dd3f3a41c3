/*
 * Level intro screen that shows the current level number and plays the level-up sound on the first
 * frame. It calls PlayGame on the game manager once more than 1.1 seconds of game time have
 * passed.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    public class NextLevelSceneController : MonoBehaviour
    {
        public Text LevelNumber;

        float _startTime;

        void Awake()
        {
            _startTime = 0;
        }

        void Start()
        {
            LevelNumber.text = GameManager.instance.Score.Level.ToString();
        }

        void Update()
        {
            if(_startTime == 0)
            {
                SoundManagerController.instance.PlaySound(Sounds.LevelUp);
            }

            _startTime += Time.deltaTime;

            if(_startTime > 1.1f)
            {
                GameManager.instance.PlayGame();
            }
        }
    }
}
