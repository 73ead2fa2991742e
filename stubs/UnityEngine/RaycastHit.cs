// Stand-in for Unity's UnityEngine.RaycastHit: what Physics.Raycast reports about the nearest hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }
    }
}
