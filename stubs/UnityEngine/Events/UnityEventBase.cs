// Stand-in for Unity's UnityEngine.Events.UnityEventBase: the listener list shared by the UnityEvent types.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> mListeners = new List<Delegate>();

        public void RemoveAllListeners()
        {
            mListeners.Clear();
        }

        internal void AddDelegate(Delegate listener)
        {
            mListeners.Add(listener);
        }

        /// <summary>A copy, so listeners may add or remove listeners while the event is invoked.</summary>
        internal Delegate[] Snapshot()
        {
            return mListeners.ToArray();
        }
    }
}
