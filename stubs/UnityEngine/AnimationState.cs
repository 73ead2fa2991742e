// Stand-in for Unity's UnityEngine.AnimationState: one clip of a legacy Animation, with its play time
// and speed.
namespace UnityEngine
{
    public sealed class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
            speed = 1f;
        }

        public string name { get; private set; }

        public AnimationClip clip { get; private set; }

        /// <summary>True while the clip plays.</summary>
        public bool enabled { get; set; }

        public float speed { get; set; }

        /// <summary>Seconds into the clip.</summary>
        public float time { get; set; }

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }
    }
}
