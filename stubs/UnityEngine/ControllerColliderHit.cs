// Stand-in for Unity's UnityEngine.ControllerColliderHit: what a CharacterController touched. The host
// makes one with the public constructor and sends it as OnControllerColliderHit.
namespace UnityEngine
{
    public class ControllerColliderHit
    {
        public ControllerColliderHit(CharacterController controller, Collider collider)
        {
            this.controller = controller;
            this.collider = collider;
        }

        public CharacterController controller { get; private set; }

        public Collider collider { get; private set; }

        public GameObject gameObject
        {
            get { return collider != null ? collider.gameObject : null; }
        }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }
}
