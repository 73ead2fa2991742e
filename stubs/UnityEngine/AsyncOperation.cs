// Stand-in for Unity's UnityEngine.AsyncOperation: a background operation (an additive scene load);
// a coroutine yielding it resumes once it is done.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
