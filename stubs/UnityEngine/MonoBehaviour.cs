// Stand-in for Unity's UnityEngine.MonoBehaviour: a script component. Unity's messages (Awake,
// OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause,
// OnApplicationQuit) are found by name through reflection, private ones included, and sent by the
// frame loop (EngineHost); coroutines and Invoke run in scaled time.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private MessageTable mMessages;

        internal bool mAwoken;
        internal bool mEnableSent;
        internal bool mStarted;

        /// <summary>Added while Awake is held back (scene build, Instantiate): Awake/OnEnable come at the end of it.</summary>
        internal bool mPendingAwake;

        internal MessageTable Messages
        {
            get
            {
                if (mMessages == null)
                {
                    mMessages = MessageTable.For(GetType());
                }
                return mMessages;
            }
        }

        internal override void OnEnabledChanged()
        {
            Registry.UpdateActivation(this);
        }

        #region Coroutines

        /// <summary>Runs routine up to its first yield now, then on later frames (an inactive object starts none).</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.StartCoroutine(this, routine);
        }

        /// <summary>Stops the coroutine started with this very iterator object (a new iterator stops nothing).</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            Scheduler.StopCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Scheduler.StopCoroutine(this, routine);
        }

        #endregion

        #region Invoke

        /// <summary>Calls the parameterless method methodName after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Scheduler.Invoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Scheduler.Invoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Scheduler.CancelInvoke(this, methodName);
        }

        #endregion

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
