// Stand-in for Unity's UnityEngine.AnimationClip: a named clip with a length in seconds (set by the
// scene that creates it); nothing is animated.
namespace UnityEngine
{
    public sealed class AnimationClip : Motion
    {
        public float length { get; set; }
    }
}
