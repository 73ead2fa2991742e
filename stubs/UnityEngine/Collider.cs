// Stand-in for Unity's UnityEngine.Collider: keeps enabled and isTrigger. Contacts are not detected (the
// host sends OnTriggerEnter / OnControllerColliderHit); BoxCollider answers Physics.Raycast.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        /// <summary>Casts ray against this collider only; the base collider has no shape and is never hit.</summary>
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
