// Stand-in for Unity's UnityEngine.Object: the base of every engine object. A destroyed object equals
// null through ==, != and the bool conversion (Unity's "fake null"); C#'s own null checks (is null, ??)
// do not see it, as in Unity. Instantiate clones, Destroy removes at the end of the frame,
// FindObjectOfType searches the live objects on active GameObjects.
using System;

namespace UnityEngine
{
    public class Object
    {
        private static int mNextInstanceId;

        private string mName;
        private int mInstanceId;

        /// <summary>Set once the object is destroyed; from then on it compares equal to null.</summary>
        internal bool mDestroyed;

        public Object()
        {
            mInstanceId = ++mNextInstanceId;
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return mName;
        }

        internal virtual void SetName(string value)
        {
            mName = value;
        }

        /// <summary>True for a C# null reference or a destroyed object.</summary>
        internal static bool IsNull(Object obj)
        {
            return obj is null || obj.mDestroyed;
        }

        /// <summary>A copy of an asset (not a GameObject or Component) for Instantiate.</summary>
        internal Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.mInstanceId = ++mNextInstanceId;
            return copy;
        }

        #region Operators

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return mDestroyed;
            }
            Object otherObject = other as Object;
            return !(otherObject is null) && this == otherObject;
        }

        public override int GetHashCode()
        {
            return mInstanceId;
        }

        public override string ToString()
        {
            return mDestroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        #endregion

        #region Static API

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, true, position, rotation);
        }

        /// <summary>Destroys the object at the end of the current frame (a component alone, or a whole GameObject with its children).</summary>
        public static void Destroy(Object obj)
        {
            Registry.QueueDestroy(obj);
        }

        /// <summary>Keeps the object's root GameObject (with its children) alive across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject;
            if (gameObject is null && target is Component component)
            {
                gameObject = component.gameObject;
            }
            if (IsNull(gameObject))
            {
                return;
            }
            gameObject.transform.root.gameObject.mDontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>The first live object of the type (in creation order) on an active GameObject, or null.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component component in Registry.Components)
            {
                if (!component.mDestroyed && type.IsInstanceOfType(component) && component.gameObject.activeInHierarchy)
                {
                    return component;
                }
            }
            return null;
        }

        #endregion
    }
}
