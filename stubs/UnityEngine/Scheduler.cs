// Part of the Unity stand-in's engine core (no Unity counterpart): runs coroutines and Invoke /
// InvokeRepeating calls for the frame loop, in scaled time. A coroutine resumes on a later frame than
// the one it yielded in (WaitForEndOfFrame: at the end of the same frame); coroutines stop when their
// object is deactivated or destroyed; invokes stop only when cancelled or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scheduler
    {
        /// <summary>Tolerance for comparing due times with the float-stepped clock.</summary>
        private const double mEpsilon = 1e-5;

        private sealed class InvokeCall
        {
            public MonoBehaviour Owner;
            public string Name;
            public MethodInfo Method;
            public double Due;
            public float Repeat;
            public bool Cancelled;
        }

        private static readonly List<Coroutine> mCoroutines = new List<Coroutine>();
        private static readonly List<InvokeCall> mInvokes = new List<InvokeCall>();
        private static bool mInEndOfFrame;

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started because the routine is null!");
                return null;
            }
            if (owner.mDestroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine);
            mCoroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine coroutine in mCoroutines)
            {
                if (ReferenceEquals(coroutine.mOwner, owner) && ReferenceEquals(coroutine.mRoutine, routine))
                {
                    coroutine.mFinished = true;
                }
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
        {
            if (!(routine is null) && ReferenceEquals(routine.mOwner, owner))
            {
                routine.mFinished = true;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in mCoroutines)
            {
                if (ReferenceEquals(coroutine.mOwner, owner))
                {
                    coroutine.mFinished = true;
                }
            }
        }

        /// <summary>Resumes the coroutines whose wait is over (endOfFrame: those waiting for WaitForEndOfFrame).</summary>
        internal static void RunCoroutines(bool endOfFrame)
        {
            mInEndOfFrame = endOfFrame;
            try
            {
                int count = mCoroutines.Count;
                for (int i = 0; i < count; i++)
                {
                    Coroutine coroutine = mCoroutines[i];
                    if (coroutine.mFinished)
                    {
                        continue;
                    }
                    if (coroutine.mOwner.mDestroyed)
                    {
                        coroutine.mFinished = true;
                        continue;
                    }
                    if (endOfFrame ? IsEndOfFrameDue(coroutine) : IsDue(coroutine))
                    {
                        Step(coroutine);
                    }
                }
            }
            finally
            {
                mInEndOfFrame = false;
            }
        }

        private static bool IsEndOfFrameDue(Coroutine coroutine)
        {
            return coroutine.mCurrent is WaitForEndOfFrame
                && (!coroutine.mYieldedAtEndOfFrame || coroutine.mYieldFrame < Time.mFrameCount);
        }

        private static bool IsDue(Coroutine coroutine)
        {
            if (coroutine.mYieldFrame >= Time.mFrameCount)
            {
                return false;
            }
            object current = coroutine.mCurrent;
            if (current == null)
            {
                return true;
            }
            if (current is WaitForSeconds)
            {
                return Time.mTime + mEpsilon >= coroutine.mResumeTime;
            }
            if (current is WaitForEndOfFrame)
            {
                return false;
            }
            if (current is CustomYieldInstruction custom)
            {
                return !custom.keepWaiting;
            }
            if (current is AsyncOperation operation)
            {
                return operation.isDone;
            }
            // A yielded Coroutine or IEnumerator also ends up here and resumes on the next frame,
            // unlike Unity, which waits until that nested coroutine has finished.
            return true;
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        private static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.mRoutine.MoveNext();
            }
            catch (Exception exception)
            {
                coroutine.mFinished = true;
                Debug.LogException(exception);
                return;
            }
            if (!more)
            {
                coroutine.mFinished = true;
                return;
            }
            object current = coroutine.mRoutine.Current;
            coroutine.mCurrent = current;
            coroutine.mYieldFrame = Time.mFrameCount;
            coroutine.mYieldedAtEndOfFrame = mInEndOfFrame;
            if (current is WaitForSeconds wait)
            {
                coroutine.mResumeTime = Time.mTime + wait.mSeconds;
            }
        }

        #endregion

        #region Invoke

        internal static void Invoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            MethodInfo method = owner.Messages.FindParameterless(methodName);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            mInvokes.Add(new InvokeCall
            {
                Owner = owner,
                Name = methodName,
                Method = method,
                Due = Time.mTime + time,
                Repeat = repeatRate
            });
        }

        /// <summary>Cancels the owner's pending invokes of methodName (null: all of them).</summary>
        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeCall call in mInvokes)
            {
                if (ReferenceEquals(call.Owner, owner) && (methodName == null || call.Name == methodName))
                {
                    call.Cancelled = true;
                }
            }
        }

        /// <summary>Calls the invokes that are due (each at most once per frame; a repeating one is rescheduled).</summary>
        internal static void RunInvokes()
        {
            int count = mInvokes.Count;
            for (int i = 0; i < count; i++)
            {
                InvokeCall call = mInvokes[i];
                if (call.Cancelled)
                {
                    continue;
                }
                if (call.Owner.mDestroyed)
                {
                    call.Cancelled = true;
                    continue;
                }
                if (Time.mTime + mEpsilon < call.Due)
                {
                    continue;
                }
                if (call.Repeat > 0f)
                {
                    call.Due += call.Repeat;
                }
                else
                {
                    call.Cancelled = true;
                }
                MessageTable.Call(call.Owner, call.Method);
            }
        }

        #endregion

        /// <summary>Stops the coroutines and invokes of a destroyed component.</summary>
        internal static void Forget(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour is null)
            {
                return;
            }
            StopCoroutines(behaviour);
            CancelInvoke(behaviour, null);
        }

        /// <summary>Drops finished coroutines and cancelled invokes (between frames).</summary>
        internal static void Compact()
        {
            mCoroutines.RemoveAll(c => c.mFinished);
            mInvokes.RemoveAll(c => c.Cancelled);
        }

        internal static void Clear()
        {
            foreach (Coroutine coroutine in mCoroutines)
            {
                coroutine.mFinished = true;
            }
            mCoroutines.Clear();
            mInvokes.Clear();
        }
    }
}
