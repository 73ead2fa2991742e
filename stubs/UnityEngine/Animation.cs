// Stand-in for Unity's UnityEngine.Animation (legacy): keeps its clips as AnimationStates. Play starts a
// clip (stopping the others); it counts as playing until its length has passed in scaled time, times
// the state's speed, and then stops (wrap mode Once). A clip's events are sent to the object as its
// time passes them. While the component is disabled or its object inactive, time does not pass.
// Nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        private readonly List<AnimationState> mStates = new List<AnimationState>();
        private bool mListening;

        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip { get; set; }

        public bool isPlaying
        {
            get { return mStates.Exists(s => s.enabled); }
        }

        /// <summary>The state named name, or null when no clip of that name was added (as in Unity).</summary>
        public AnimationState this[string name]
        {
            get { return mStates.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState existing = this[newName];
            if (existing != null)
            {
                mStates.Remove(existing);
            }
            mStates.Add(new AnimationState(newName, clip));
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = this[name];
            return state != null ? state.clip : null;
        }

        /// <summary>Plays the default clip (added under its name if it is not among the states yet).</summary>
        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            AnimationState state = mStates.Find(s => s.clip == clip);
            if (state == null)
            {
                AddClip(clip, clip.name);
                state = this[clip.name];
            }
            return Play(state);
        }

        /// <summary>Plays the clip added under animation; false when there is none.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            return state != null && Play(state);
        }

        /// <summary>Stops every clip and rewinds it.</summary>
        public void Stop()
        {
            foreach (AnimationState state in mStates)
            {
                StopState(state);
            }
        }

        /// <summary>A clone made by Instantiate gets the same clips (not playing), with their speeds.</summary>
        internal override void OnInstantiated(Component original)
        {
            foreach (AnimationState state in ((Animation)original).mStates)
            {
                AnimationState copy = new AnimationState(state.name, state.clip);
                copy.speed = state.speed;
                mStates.Add(copy);
            }
        }

        /// <summary>Stops the other clips; a clip already playing goes on without rewinding, as in Unity.</summary>
        private bool Play(AnimationState state)
        {
            foreach (AnimationState other in mStates)
            {
                if (other != state)
                {
                    StopState(other);
                }
            }
            if (!state.enabled)
            {
                state.time = 0f;
                state.enabled = true;
            }
            Listen(true);
            return true;
        }

        private static void StopState(AnimationState state)
        {
            state.enabled = false;
            state.time = 0f;
        }

        private void Listen(bool on)
        {
            EngineHost.Listen(ref mListening, on, OnFrameTick);
        }

        private void OnFrameTick(float scaledDelta)
        {
            if (this == null)
            {
                Listen(false);
                return;
            }
            if (!isActiveAndEnabled)
            {
                return;
            }
            foreach (AnimationState state in mStates)
            {
                if (state.enabled)
                {
                    float previous = state.time;
                    state.time += scaledDelta * state.speed;
                    SendEvents(state, previous);
                    if (state.time >= state.length)
                    {
                        StopState(state);
                    }
                }
            }
            if (!isPlaying)
            {
                Listen(false);
            }
        }

        /// <summary>The events from the previous time up to the new one; the clip's end is included.</summary>
        private void SendEvents(AnimationState state, float previous)
        {
            foreach (AnimationEvent evt in state.clip.events)
            {
                if (evt.time >= previous && (evt.time < state.time || state.time >= state.length))
                {
                    gameObject.SendMessage(evt.functionName, null);
                }
            }
        }
    }
}
