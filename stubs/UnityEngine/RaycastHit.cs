// Stand-in for Unity's UnityEngine.RaycastHit: what Physics.Raycast reports about the nearest hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        private Collider mCollider;

        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Collider collider
        {
            get { return mCollider; }
            internal set { mCollider = value; }
        }

        public Transform transform
        {
            get { return mCollider != null ? mCollider.transform : null; }
        }
    }
}
