/*
 * Keeps one sound player across scene loads. Awake keeps the first instance in the static field
 * and destroys the GameObject of any later copy. PlaySound plays a clip from the Sounds list by
 * index, unless the game settings have sound turned off.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Common;

namespace Assets.Scripts
{
    [RequireComponent(typeof(AudioSource))]
    public class SoundManagerController : MonoBehaviour
    {
        AudioSource audio;
        public List<AudioClip> Sounds;
        public static SoundManagerController instance = null;

        void Awake()
        {
            if(instance == null)
            {
                instance = this;
            }
            else if(instance != this)
            {
                Destroy(this.gameObject);
            }

            DontDestroyOnLoad(this.gameObject);

            audio = GetComponent<AudioSource>();
        }

        public void PlaySound(int soundIndex)
        {
            if(GameManager.instance.Settings.SoundMode == SoundMode.SoundOff)
            {
                return;
            }

            // An index outside the Sounds list throws. PlayOneShot lets clips overlap instead of
            // cutting each other off.
            AudioClip audioClip = Sounds[soundIndex];
            audio.PlayOneShot(audioClip);
        }
    }
}
