// Stand-in for the Unity 4 engine API (not Unity itself): AudioSource and AudioClip (timed by Time.time, nothing is heard).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    // The clip plays from `time` for its length (loop: until Stop or Pause); PlayOneShot clips
    // count as playing until their own length has passed.
    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime, offset, oneShotEnd;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;

        float Elapsed { get { return offset + Time.time - startTime; } }

        bool ClipPlaying { get { return playing && clip != null && (loop || Elapsed < clip.length); } }

        public bool isPlaying { get { return ClipPlaying || Time.time < oneShotEnd; } }

        public float time
        {
            get
            {
                if (!playing) return offset;
                if (!ClipPlaying) return 0f;
                return clip.length > 0f ? Elapsed % clip.length : 0f;
            }
            set
            {
                offset = value;
                startTime = Time.time;
            }
        }

        public void Play()
        {
            if (playing) offset = 0f;
            startTime = Time.time;
            playing = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) oneShotEnd = Math.Max(oneShotEnd, Time.time + clip.length);
        }

        public void Pause()
        {
            offset = time;
            playing = false;
        }

        public void Stop()
        {
            playing = false;
            offset = 0f;
            oneShotEnd = 0f;
        }
    }
}
