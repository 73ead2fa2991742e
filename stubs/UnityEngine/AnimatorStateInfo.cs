// Stand-in for Unity's UnityEngine.AnimatorStateInfo: what an Animator reports about its current state.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly float mLength;

        internal AnimatorStateInfo(float length)
        {
            mLength = length;
        }

        /// <summary>Length of the state in seconds (as registered with Animator.AddState).</summary>
        public float length
        {
            get { return mLength; }
        }
    }
}
