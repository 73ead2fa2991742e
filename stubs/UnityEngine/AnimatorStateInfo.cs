// Stand-in for Unity's UnityEngine.AnimatorStateInfo: what an Animator reports about its current state.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string mName;
        private readonly float mLength;
        private readonly float mTime;

        internal AnimatorStateInfo(string name, float length, float time)
        {
            mName = name;
            mLength = length;
            mTime = time;
        }

        /// <summary>Length of the state in seconds (as registered with Animator.AddState).</summary>
        public float length
        {
            get { return mLength; }
        }

        /// <summary>Time in the state as a fraction of its length (1 = the end).</summary>
        public float normalizedTime
        {
            get { return mLength > 0f ? mTime / mLength : 0f; }
        }

        public bool IsName(string name)
        {
            return mName != null && mName == name;
        }
    }
}
