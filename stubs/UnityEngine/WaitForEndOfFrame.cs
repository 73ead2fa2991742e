// Stand-in for Unity's UnityEngine.WaitForEndOfFrame: a coroutine yielding it resumes at the end of
// the frame (after LateUpdate), before the queued objects are destroyed.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
