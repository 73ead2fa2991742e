// Stand-in for Unity's UnityEngine.Events.UnityEvent<T0>: a one-argument event with listeners added from code.
namespace UnityEngine.Events
{
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        /// <summary>Calls every listener with arg0 in the order they were added.</summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in Snapshot())
            {
                listener(arg0);
            }
        }
    }
}
