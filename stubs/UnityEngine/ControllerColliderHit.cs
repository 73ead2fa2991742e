// Stand-in for Unity's UnityEngine.ControllerColliderHit: what a CharacterController touched. The host
// makes one with the public constructor and sends it as OnControllerColliderHit.
namespace UnityEngine
{
    public class ControllerColliderHit
    {
        public ControllerColliderHit(CharacterController controller, Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; private set; }

        public GameObject gameObject
        {
            get { return collider != null ? collider.gameObject : null; }
        }
    }
}
