// Stand-in for the Unity engine's audio (UnityEngine.AudioClip, AudioSource): no sound is made;
// PlayOneShot keeps the clips it was given in the stand-in-only list `playedClips`.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public readonly List<AudioClip> playedClips = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            playedClips.Add(clip);
        }
    }
}
