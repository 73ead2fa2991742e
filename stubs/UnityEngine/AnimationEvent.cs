// Stand-in for Unity's UnityEngine.AnimationEvent: a function called, by name, on the components of
// the object whose Animation plays the clip, when the clip's time passes the event's time.
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName { get; set; }

        public float time { get; set; }
    }
}
