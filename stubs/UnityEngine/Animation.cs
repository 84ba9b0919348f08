// Stand-in for the Unity 4 engine API (not Unity itself): Animation, AnimationState, AnimationClip (clips are timed, nothing is animated).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    // Time runs from the Time.time recorded at Play, scaled by speed. A Once clip stops when its
    // length has passed (time back to 0); other wrap modes play until Stop.
    public class AnimationState
    {
        internal Animation owner;
        internal bool playing;
        float startTime, startOffset, spd = 1f;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            this.owner = owner;
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; private set; }
        public float length { get { return clip.length; } }

        public float speed
        {
            get { return spd; }
            set { Rebase(time); spd = value; }
        }

        public float time
        {
            get { return Running ? Elapsed : 0f; }
            set { Rebase(value); }
        }

        public float normalizedTime { get { return length > 0f ? time / length : 0f; } }

        float Elapsed { get { return startOffset + (Time.time - startTime) * spd; } }

        /// <summary>
        /// Each state follows the owning Animation's wrapMode, whereas Unity gives every
        /// AnimationState a wrapMode of its own.
        /// </summary>
        WrapMode Mode
        {
            get { return owner.wrapMode; }
        }

        internal bool Running
        {
            get { return playing && (Mode != WrapMode.Once && Mode != WrapMode.Default || Elapsed < length); }
        }

        void Rebase(float t)
        {
            startOffset = t;
            startTime = Time.time;
        }

        internal void Start()
        {
            Rebase(0f);
            playing = true;
        }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();

        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }

        public bool isPlaying { get { return states.Exists(s => s.Running); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState(this, clip ?? new AnimationClip { name = newName }, newName));
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s == null ? null : s.clip;
        }

        public int GetClipCount() { return states.Count; }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.Running;
        }

        public bool Play()
        {
            // Plays the first clip that was added, whereas Unity's Play() plays the default clip
            // set in Animation.clip.
            return states.Count > 0 && Play(states[0].name);
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        // A clip never added is made on first Play with the default length of 1 s. Play restarts
        // the state at 0.
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            // An unknown name gets a new 1 s clip and Play returns true, whereas Unity returns
            // false when there is no such clip.
            if (s == null)
            {
                AddClip(null, animation);
                s = this[animation];
            }
            // The PlayMode argument is ignored: every other state stops.
            foreach (AnimationState other in states)
                if (other != s) other.playing = false;
            s.Start();
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states) s.playing = false;
        }
    }
}
