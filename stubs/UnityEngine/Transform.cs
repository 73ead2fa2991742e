// Stand-in for Unity's UnityEngine.Transform: position, rotation and scale in a parent/child
// hierarchy, with real vector and quaternion maths (world values go through the parent chain:
// world point = parent.TransformPoint(localPosition + localRotation * (localScale * point))).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        private Vector3 mLocalPosition = Vector3.zero;
        private Quaternion mLocalRotation = Quaternion.identity;
        private Vector3 mLocalScale = Vector3.one;

        internal Transform()
        {
        }

        #region Local and world values

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; }
        }

        public Vector3 position
        {
            get { return mParent is null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { mLocalPosition = mParent is null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent is null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>World scale as the product of the local scales up the chain (rotation is not taken into account).</summary>
        public Vector3 lossyScale
        {
            get { return mParent is null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
        }

        /// <summary>
        /// Get-only in this stub, unlike Unity, where setting forward turns the transform to face
        /// that direction.
        /// </summary>
        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        #endregion

        #region Hierarchy

        /// <summary>
        /// Get-only in this stub, unlike Unity, where assigning parent reparents the transform like
        /// SetParent with the world position kept.
        /// </summary>
        public Transform parent
        {
            get { return mParent; }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (!(t.mParent is null))
                {
                    t = t.mParent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return mChildren.Count; }
        }

        /// <summary>
        /// An out-of-range index throws the list's ArgumentOutOfRangeException here, whereas Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return mChildren[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>Moves under parent (null: the scene root) as its last child; worldPositionStays keeps the world position, rotation and scale.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, mParent))
            {
                return;
            }
            for (Transform t = parent; !(t is null); t = t.mParent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make '" + name + "' a child of itself or of one of its children.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Attach(parent);
            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
                mLocalScale = parent is null ? worldScale : Divide(worldScale, parent.lossyScale);
            }
            Registry.PropagateActivation(mGameObject);
        }

        /// <summary>Links under parent (or detaches) without touching local values or activation.</summary>
        internal void Attach(Transform parent)
        {
            if (!(mParent is null))
            {
                mParent.mChildren.Remove(this);
            }
            mParent = parent;
            if (!(parent is null))
            {
                parent.mChildren.Add(this);
            }
        }

        /// <summary>Takes the place of other in the hierarchy (parent, sibling index, children) and its local values.</summary>
        internal void TakeOver(Transform other)
        {
            mLocalPosition = other.mLocalPosition;
            mLocalRotation = other.mLocalRotation;
            mLocalScale = other.mLocalScale;
            mParent = other.mParent;
            if (!(mParent is null))
            {
                mParent.mChildren[mParent.mChildren.IndexOf(other)] = this;
            }
            mChildren.AddRange(other.mChildren);
            foreach (Transform child in mChildren)
            {
                child.mParent = this;
            }
            other.mParent = null;
            other.mChildren.Clear();
        }

        /// <summary>Copies the local values (Instantiate).</summary>
        internal virtual void CopyLocalFrom(Transform other)
        {
            mLocalPosition = other.mLocalPosition;
            mLocalRotation = other.mLocalRotation;
            mLocalScale = other.mLocalScale;
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform is left as it is here, unlike Unity, which reorders the scene's
            // root objects by this index.
            if (mParent is null)
            {
                return;
            }
            List<Transform> siblings = mParent.mChildren;
            siblings.Remove(this);
            siblings.Insert(System.Math.Max(0, System.Math.Min(index, siblings.Count)), this);
        }

        #endregion

        #region Space conversions and moves

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, point);
            return mParent is null ? inParent : mParent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = mParent is null ? point : mParent.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(mLocalRotation) * (inParent - mLocalPosition), mLocalScale);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        /// <summary>Rotates by angle degrees around axis, given in the transform's own axes.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        /// <summary>Turns forward towards worldPosition, keeping up as close to world up as possible.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(direction, Vector3.up);
            }
        }

        private static Vector3 Divide(Vector3 value, Vector3 scale)
        {
            return new Vector3(
                scale.x == 0f ? 0f : value.x / scale.x,
                scale.y == 0f ? 0f : value.y / scale.y,
                scale.z == 0f ? 0f : value.z / scale.z);
        }

        #endregion
    }
}
