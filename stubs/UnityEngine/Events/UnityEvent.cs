// Stand-in for Unity's UnityEngine.Events.UnityEvent: a parameterless event with listeners added from code.
namespace UnityEngine.Events
{
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddDelegate(call);
        }

        /// <summary>Calls every listener in the order they were added.</summary>
        public void Invoke()
        {
            foreach (UnityAction listener in Snapshot())
            {
                listener();
            }
        }
    }
}
