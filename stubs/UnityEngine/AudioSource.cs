// Stand-in for UnityEngine.AudioSource: records what it played.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Component
    {
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }
}
