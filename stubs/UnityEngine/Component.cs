// Stand-in for Unity's UnityEngine.Component: something attached to a GameObject. Created by
// GameObject.AddComponent (every component type needs a public parameterless constructor).
namespace UnityEngine
{
    public class Component : Object
    {
        /// <summary>The GameObject that AddComponent is creating a component for (read by the constructor).</summary>
        internal static GameObject mPendingOwner;

        internal GameObject mGameObject;

        public Component()
        {
            mGameObject = mPendingOwner;
        }

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public string tag
        {
            get { return mGameObject.tag; }
            set { mGameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return mGameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return mGameObject.GetComponentInParent<T>();
        }

        internal override string GetName()
        {
            return mGameObject != null ? mGameObject.name : base.GetName();
        }

        internal override void SetName(string value)
        {
            if (mGameObject != null)
            {
                mGameObject.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        /// <summary>
        /// Called on a clone made by Instantiate after its serialized state was copied from original
        /// (public settable properties of engine components, serialized fields of scripts) and before
        /// Awake: an engine component may copy further state here.
        /// </summary>
        internal virtual void OnInstantiated(Component original)
        {
        }
    }
}
