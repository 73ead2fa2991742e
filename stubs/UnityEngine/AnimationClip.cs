// Stand-in for Unity's UnityEngine.AnimationClip: a named clip with a length in seconds (set by the
// scene that creates it) and its animation events; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Motion
    {
        private readonly List<AnimationEvent> mEvents = new List<AnimationEvent>();

        public float length { get; set; }

        public AnimationEvent[] events
        {
            get { return mEvents.ToArray(); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            mEvents.Add(evt);
        }
    }
}
