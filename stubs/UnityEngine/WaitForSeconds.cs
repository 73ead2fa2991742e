// Stand-in for Unity's UnityEngine.WaitForSeconds: a coroutine yielding it resumes on the first frame
// at which the given seconds of scaled time (Time.time) have passed.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }
}
