// Stand-in for Unity's UnityEngine.CharacterController: Move moves the transform. Nothing is collided
// with except a flat ground at the height the controller stood at when it was first moved: a move
// that would go below it stops on it, and the controller is then grounded (CollisionFlags.Below).
// Other contacts are sent by the host (OnControllerColliderHit, OnTriggerEnter).
namespace UnityEngine
{
    public class CharacterController : Collider
    {
        private bool mHasGround;
        private float mGroundHeight;

        public Vector3 center { get; set; } = Vector3.zero;

        /// <summary>True when the last Move ended on the ground.</summary>
        public bool isGrounded { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 position = transform.position;
            if (!mHasGround)
            {
                mHasGround = true;
                mGroundHeight = position.y;
            }
            position += motion;
            isGrounded = position.y <= mGroundHeight;
            if (isGrounded)
            {
                position.y = mGroundHeight;
            }
            transform.position = position;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }
}
