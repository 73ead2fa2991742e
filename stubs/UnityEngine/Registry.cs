// Part of the Unity stand-in's engine core (no Unity counterpart): the live GameObjects and components
// in creation order, activation (Awake/OnEnable/OnDisable), held-back Awake during a scene build or an
// Instantiate, and destruction (queued to the end of the frame, or at once on a scene load).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Registry
    {
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

        private static readonly List<Object> mDestroyQueue = new List<Object>();
        private static readonly List<MonoBehaviour> mPendingAwake = new List<MonoBehaviour>();
        private static int mHoldDepth;
        private static bool mNeedsCompact;

        #region Creation

        internal static void RegisterGameObject(GameObject gameObject)
        {
            GameObjects.Add(gameObject);
        }

        /// <summary>Creates a component of type on gameObject, registers it and (unless held back) activates it.</summary>
        internal static Component CreateComponent(GameObject gameObject, Type type)
        {
            Component component;
            GameObject previousOwner = Component.mPendingOwner;
            Component.mPendingOwner = gameObject;
            try
            {
                component = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException exception)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
            finally
            {
                Component.mPendingOwner = previousOwner;
            }
            component.mGameObject = gameObject;
            gameObject.mComponents.Add(component);
            Components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (!(behaviour is null))
            {
                Behaviours.Add(behaviour);
                if (mHoldDepth > 0)
                {
                    behaviour.mPendingAwake = true;
                    mPendingAwake.Add(behaviour);
                }
                else
                {
                    UpdateActivation(behaviour);
                }
            }
            return component;
        }

        /// <summary>Replaces the plain Transform of gameObject with a RectTransform in the same place.</summary>
        internal static RectTransform ReplaceWithRectTransform(GameObject gameObject)
        {
            Transform old = gameObject.transform;
            GameObject previousOwner = Component.mPendingOwner;
            Component.mPendingOwner = gameObject;
            RectTransform rect;
            try
            {
                rect = new RectTransform();
            }
            finally
            {
                Component.mPendingOwner = previousOwner;
            }
            rect.mGameObject = gameObject;
            rect.TakeOver(old);
            gameObject.mComponents[0] = rect;
            Components[Components.IndexOf(old)] = rect;
            old.mDestroyed = true;
            return rect;
        }

        /// <summary>Holds back Awake/OnEnable of scripts added until the matching EndHold (nestable).</summary>
        internal static void BeginHold()
        {
            mHoldDepth++;
        }

        /// <summary>Ends a hold; the outermost one sends the held-back Awake/OnEnable in creation order.</summary>
        internal static void EndHold()
        {
            mHoldDepth--;
            if (mHoldDepth > 0)
            {
                return;
            }
            while (mPendingAwake.Count > 0)
            {
                MonoBehaviour[] pending = mPendingAwake.ToArray();
                mPendingAwake.Clear();
                foreach (MonoBehaviour behaviour in pending)
                {
                    behaviour.mPendingAwake = false;
                }
                foreach (MonoBehaviour behaviour in pending)
                {
                    UpdateActivation(behaviour);
                }
            }
        }

        #endregion

        #region Activation

        /// <summary>
        /// Brings a script in line with its object's state: on an active object Awake (once) then
        /// OnEnable when enabled; otherwise OnDisable if OnEnable was sent, and its coroutines stop.
        /// </summary>
        internal static void UpdateActivation(MonoBehaviour behaviour)
        {
            if (behaviour.mDestroyed || behaviour.mPendingAwake)
            {
                return;
            }
            GameObject gameObject = behaviour.mGameObject;
            if (gameObject.activeInHierarchy)
            {
                if (!behaviour.mAwoken)
                {
                    behaviour.mAwoken = true;
                    MessageTable.Call(behaviour, behaviour.Messages.Awake);
                }
                bool shouldBeEnabled = behaviour.enabled && gameObject.activeInHierarchy && !behaviour.mDestroyed;
                if (shouldBeEnabled && !behaviour.mEnableSent)
                {
                    behaviour.mEnableSent = true;
                    MessageTable.Call(behaviour, behaviour.Messages.OnEnable);
                }
                else if (!shouldBeEnabled && behaviour.mEnableSent)
                {
                    behaviour.mEnableSent = false;
                    MessageTable.Call(behaviour, behaviour.Messages.OnDisable);
                }
            }
            else
            {
                if (behaviour.mEnableSent)
                {
                    behaviour.mEnableSent = false;
                    MessageTable.Call(behaviour, behaviour.Messages.OnDisable);
                }
                Scheduler.StopCoroutines(behaviour);
            }
        }

        /// <summary>After an activation change of root (SetActive, SetParent): updates every script below it.</summary>
        internal static void PropagateActivation(GameObject root)
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in Subtree(root))
            {
                foreach (Component component in gameObject.mComponents)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                UpdateActivation(behaviour);
            }
        }

        /// <summary>root and all objects below it, parents before children.</summary>
        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> result = new List<GameObject>();
            AddSubtree(root.transform, result);
            return result;
        }

        private static void AddSubtree(Transform transform, List<GameObject> result)
        {
            result.Add(transform.mGameObject);
            foreach (Transform child in transform.mChildren)
            {
                AddSubtree(child, result);
            }
        }

        #endregion

        #region Destruction

        internal static void QueueDestroy(Object obj)
        {
            if (Object.IsNull(obj) || mDestroyQueue.Contains(obj))
            {
                return;
            }
            mDestroyQueue.Add(obj);
        }

        /// <summary>Destroys what Destroy queued (end of frame), including what OnDestroy queues meanwhile.</summary>
        internal static void ProcessDestroyQueue()
        {
            while (mDestroyQueue.Count > 0)
            {
                Object[] queued = mDestroyQueue.ToArray();
                mDestroyQueue.Clear();
                foreach (Object obj in queued)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                DestroyGameObject(gameObject);
            }
            else if (obj is Transform transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + transform.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            }
            else if (obj is Component component)
            {
                DestroyComponent(component);
            }
            else
            {
                obj.mDestroyed = true;
            }
        }

        /// <summary>OnDisable then OnDestroy for the scripts of the object and its children, then they are gone.</summary>
        private static void DestroyGameObject(GameObject root)
        {
            List<GameObject> subtree = Subtree(root);
            foreach (GameObject gameObject in subtree)
            {
                foreach (Component component in gameObject.mComponents.ToArray())
                {
                    if (component is MonoBehaviour behaviour && behaviour.mEnableSent)
                    {
                        behaviour.mEnableSent = false;
                        MessageTable.Call(behaviour, behaviour.Messages.OnDisable);
                    }
                }
            }
            foreach (GameObject gameObject in subtree)
            {
                foreach (Component component in gameObject.mComponents.ToArray())
                {
                    if (component is MonoBehaviour behaviour && behaviour.mAwoken && !behaviour.mDestroyed)
                    {
                        MessageTable.Call(behaviour, behaviour.Messages.OnDestroy);
                    }
                }
            }
            root.transform.Attach(null);
            foreach (GameObject gameObject in subtree)
            {
                gameObject.mDestroyed = true;
                foreach (Component component in gameObject.mComponents)
                {
                    component.mDestroyed = true;
                    Scheduler.Forget(component);
                }
            }
            mNeedsCompact = true;
        }

        private static void DestroyComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (!(behaviour is null))
            {
                if (behaviour.mEnableSent)
                {
                    behaviour.mEnableSent = false;
                    MessageTable.Call(behaviour, behaviour.Messages.OnDisable);
                }
                if (behaviour.mAwoken && !behaviour.mDestroyed)
                {
                    MessageTable.Call(behaviour, behaviour.Messages.OnDestroy);
                }
            }
            component.mDestroyed = true;
            component.mGameObject.mComponents.Remove(component);
            Scheduler.Forget(component);
            mNeedsCompact = true;
        }

        /// <summary>Destroys at once every root object except prefabs and, unless all is set, DontDestroyOnLoad ones.</summary>
        internal static void DestroyRoots(bool all)
        {
            foreach (GameObject gameObject in GameObjects.ToArray())
            {
                if (gameObject.mDestroyed || !(gameObject.transform.parent is null))
                {
                    continue;
                }
                if (all || (!gameObject.mDontDestroyOnLoad && !gameObject.mIsPrefab))
                {
                    DestroyGameObject(gameObject);
                }
            }
        }

        /// <summary>Drops destroyed entries from the lists (only between the frame's phases).</summary>
        internal static void Compact()
        {
            if (!mNeedsCompact)
            {
                return;
            }
            mNeedsCompact = false;
            GameObjects.RemoveAll(g => g.mDestroyed);
            Components.RemoveAll(c => c.mDestroyed);
            Behaviours.RemoveAll(b => b.mDestroyed);
        }

        /// <summary>Forgets everything (EngineHost.Reset, after DestroyRoots(true)).</summary>
        internal static void Clear()
        {
            foreach (GameObject gameObject in GameObjects)
            {
                gameObject.mDestroyed = true;
            }
            foreach (Component component in Components)
            {
                component.mDestroyed = true;
            }
            GameObjects.Clear();
            Components.Clear();
            Behaviours.Clear();
            mDestroyQueue.Clear();
            mPendingAwake.Clear();
            mHoldDepth = 0;
            mNeedsCompact = false;
        }

        #endregion

        #region Queries

        internal static bool InPrefab(GameObject gameObject)
        {
            for (Transform t = gameObject.transform; !(t is null); t = t.parent)
            {
                if (t.mGameObject.mIsPrefab)
                {
                    return true;
                }
            }
            return false;
        }

        internal static List<Component> FindAll(Type type, bool includeInactive)
        {
            List<Component> result = new List<Component>();
            foreach (Component component in Components)
            {
                if (component.mDestroyed || !type.IsInstanceOfType(component))
                {
                    continue;
                }
                GameObject gameObject = component.mGameObject;
                if (includeInactive ? !InPrefab(gameObject) : gameObject.activeInHierarchy)
                {
                    result.Add(component);
                }
            }
            return result;
        }

        #endregion
    }
}
