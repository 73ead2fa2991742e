// Stand-in for Unity's UnityEngine.GameObject: a scene object with a Transform and components,
// active or not; the activation state drives Awake/OnEnable/OnDisable of its scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mDontDestroyOnLoad;

        /// <summary>Root of a prefab (EngineHost.MakePrefab): never active, only a source for Instantiate.</summary>
        internal bool mIsPrefab;

        private string mTag = "Untagged";

        public GameObject(string name) : this(name, Type.EmptyTypes)
        {
        }

        /// <summary>A new active object at the scene root; typeof(RectTransform) among components gives it a RectTransform.</summary>
        public GameObject(string name, params Type[] components)
        {
            SetName(name);
            Registry.RegisterGameObject(this);
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Registry.CreateComponent(this, rect ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components)
            {
                if (type != typeof(Transform) && type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform
        {
            get { return (Transform)mComponents[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return mTag; }
            set { mTag = value; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        /// <summary>Active itself and every parent active (a prefab never is).</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (mDestroyed)
                {
                    return false;
                }
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    GameObject gameObject = t.mGameObject;
                    if (!gameObject.mActiveSelf || gameObject.mIsPrefab)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
            {
                return;
            }
            mActiveSelf = value;
            Registry.PropagateActivation(this);
        }

        #region Components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a component of the type (Awake and OnEnable follow at once on an active object).
        /// Adding a RectTransform replaces the plain Transform, keeping the hierarchy and local values.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return transform;
            }
            if (componentType == typeof(RectTransform))
            {
                return transform as RectTransform ?? Registry.ReplaceWithRectTransform(this);
            }
            return Registry.CreateComponent(this, componentType);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in mComponents)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return mComponents.Find(type.IsInstanceOfType);
        }

        /// <summary>Every component of type T on this object and below it, depth first.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        private static void CollectInChildren<T>(GameObject gameObject, bool includeInactive, List<T> found)
        {
            foreach (Component component in gameObject.mComponents)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in gameObject.transform.mChildren)
            {
                if (includeInactive || child.mGameObject.mActiveSelf)
                {
                    CollectInChildren(child.mGameObject, includeInactive, found);
                }
            }
        }

        /// <summary>Depth first over this object and its children, only on active objects (Unity's default).</summary>
        public T GetComponentInChildren<T>()
        {
            return activeInHierarchy ? FindInChildren<T>(this) : default(T);
        }

        private static T FindInChildren<T>(GameObject gameObject)
        {
            T found = gameObject.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in gameObject.transform.mChildren)
            {
                if (child.mGameObject.mActiveSelf)
                {
                    found = FindInChildren<T>(child.mGameObject);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        /// <summary>This object, then its parents, only on active objects (Unity's default).</summary>
        public T GetComponentInParent<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                T found = t.mGameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        #endregion

        /// <summary>Calls methodName on every script of an active object (with value when the method takes one argument).</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component component in mComponents.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour == null)
                {
                    continue;
                }
                System.Reflection.MethodInfo method = behaviour.Messages.FindReceiver(methodName, value);
                if (method != null)
                {
                    received = true;
                    MessageTable.Call(behaviour, method, value);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>The first active object of that name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in Registry.GameObjects)
            {
                if (!gameObject.mDestroyed && gameObject.name == name && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }
    }
}
