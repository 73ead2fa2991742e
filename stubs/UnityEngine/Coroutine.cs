// Stand-in for Unity's UnityEngine.Coroutine: a running coroutine, as StartCoroutine returns it (for
// StopCoroutine, or to be yielded by another coroutine, which then waits for it to finish).
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly IEnumerator mRoutine;
        internal bool mFinished;

        /// <summary>What the routine yielded last, and when (frame, scaled time due for WaitForSeconds).</summary>
        internal object mCurrent;
        internal int mYieldFrame;
        internal bool mYieldedAtEndOfFrame;
        internal double mResumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mRoutine = routine;
        }
    }
}
