/*
 * Keeps one audio player across scene loads: the first instance claims the static slot and is kept
 * on load, a later copy destroys itself, and PlaySfx plays each clip on the kept AudioSource.
 */
using UnityEngine;

namespace Game
{
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager instance;

        private AudioSource _source;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);
            _source = GetComponent<AudioSource>();
        }

        public void PlaySfx(AudioClip clip)
        {
            _source.PlayOneShot(clip);
        }
    }
}
