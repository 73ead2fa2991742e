// Stand-in for Unity's UnityEngine.CustomYieldInstruction: a coroutine yielding it waits while
// keepWaiting is true (checked once per frame).
namespace UnityEngine
{
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
}
