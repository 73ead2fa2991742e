/*
 * Moves the player each frame as the general state, which PlayerStateMachine runs after whichever
 * state is current. Execute acts only while the game has started, time is not paused, the player
 * is running and not shooting, and the mission is incomplete. On the ground it reads steering into
 * DirectionZ and turns the body with Rotation or RotationForward, which also set the forward
 * factor DirectionX. It then turns the local vector into a world velocity scaled by Speed.
 * mMoveDirection is kept between frames, so in the air the last ground velocity carries on while
 * gravity keeps lowering its y.
 */
using UnityEngine;

namespace Player
{
    public class PlayerGeneralState:IStateMachine
    {
        public PlayerStateMachine PlayerStateMachine;
        public PlayerMovement PlayerMovement;
        private Vector3 mMoveDirection = Vector3.zero;
        public float GyroSpeed = 2.75f;
        private float mRotationSpeed = 10;

        public PlayerGeneralState(PlayerStateMachine playerStateMachine,PlayerMovement playerMovement)
        {
            this.PlayerMovement = playerMovement;
            this.PlayerStateMachine = playerStateMachine;
        }

        public void Enter()
        {

        }

        public void Execute()
        {

          

            if (PlayerMovement.StartGame && Time.timeScale != 0 && !PlayerMovement.IsShooting && PlayerMovement.IsRunning && !PlayerMovement.CharacterManager.IngameManager.MissionCompleted)
            {
                if (PlayerMovement.CharacterController.isGrounded)
                {

                    if (PlayerMovement.InputTypes.Equals(InputTypes.Accelerometer))
                    {
                        // Desktop uses the negated Horizontal axis, while devices scale the
                        // negated tilt, e.g. acceleration.x 0.2 gives 2.75 * -0.2 = -0.55. This
                        // branch is not clamped.
                        PlayerMovement.DirectionZ = SystemInfo.deviceType == DeviceType.Desktop ? -Input.GetAxis("Horizontal") : GyroSpeed * -Input.acceleration.x;
                    }
                    else
                    {
                        // Button steering builds up each frame by currentSpeed / 50, e.g. 10 / 50
                        // = 0.2, so it reaches the clamp of 1 after five frames. None resets it to
                        // zero at once.
                        switch (PlayerMovement.MoveDirection)
                        {
                            case MoveDirections.None:
                                PlayerMovement.DirectionZ = 0;
                                break;
                            case MoveDirections.Left:
                                PlayerMovement.DirectionZ += PlayerMovement.currentSpeed / 50;
                                break;
                            case MoveDirections.Right:
                                PlayerMovement.DirectionZ -= PlayerMovement.currentSpeed / 50;
                                break;
                        }
                        PlayerMovement.DirectionZ = Mathf.Clamp(PlayerMovement.DirectionZ, -1.0f, 1.0f);
                    }
                    if (PlayerMovement.RotationAllow)
                    {
                        Rotation(PlayerMovement.DirectionZ);
                    }
                    else
                    {
                        RotationForward();
                    }
                 
                    mMoveDirection = new Vector3(PlayerMovement.DirectionX, 0.0f, PlayerMovement.DirectionZ);
                    mMoveDirection = PlayerMovement.transform.TransformDirection(mMoveDirection);
                    mMoveDirection *= PlayerMovement.Speed;
                }
                
                // Gravity is subtracted from the kept vector every frame, so y keeps growing
                // downward while the controller is airborne. The next grounded frame rebuilds the
                // vector with y at 0.
                mMoveDirection.y -= PlayerMovement.gravity * Time.deltaTime;
                PlayerMovement.CharacterController.Move(mMoveDirection * Time.deltaTime);

            }
            
        }

        /// <summary>
        /// Lerps yaw to 360 when it is above 180 and to 0 otherwise, so the linear interpolation of
        /// raw euler values takes the short way round.
        /// </summary>
        private void RotationForward()
        {
            
            float x = PlayerMovement.transform.eulerAngles.x;
            float z = PlayerMovement.transform.eulerAngles.z;
            if (PlayerMovement.transform.eulerAngles.y > 180)
            {

                PlayerMovement.transform.eulerAngles = Vector3.Lerp(PlayerMovement.transform.eulerAngles, new Vector3(x, 360, z), Time.fixedDeltaTime * mRotationSpeed);
            }
            else
            {
                PlayerMovement.transform.eulerAngles = Vector3.Lerp(PlayerMovement.transform.eulerAngles, new Vector3(x, 0, z), Time.fixedDeltaTime * mRotationSpeed);
            }
            PlayerMovement.DirectionX = 1;

        }

        private void Rotation(float direction)
        {
            float x = PlayerMovement.transform.eulerAngles.x;
            float z = PlayerMovement.transform.eulerAngles.z;
            // Inputs between -0.1 and 0.1 count as straight ahead and fall through to
            // RotationForward.
            if (direction > 0.1)
            {

                // Yaw between 1 and 30 means the body still faces the other side, so it is first
                // eased back to 0 with forward factor 1.
                if (PlayerMovement.transform.eulerAngles.y < 30 && PlayerMovement.transform.eulerAngles.y > 1)
                {
                    PlayerMovement.transform.eulerAngles = Vector3.Lerp(PlayerMovement.transform.eulerAngles, new Vector3(x, 0, z), Time.fixedDeltaTime * mRotationSpeed);
                    PlayerMovement.DirectionX = 1;

                }
                else if (PlayerMovement.transform.eulerAngles.y <= 1)
                {
                    // Yaw at or below 1 is snapped to 359, so the lerp toward 330 runs down from
                    // 359 instead of up through 180.
                    PlayerMovement.transform.eulerAngles = new Vector3(x, 359, z);

                }
                else
                {
                    PlayerMovement.transform.eulerAngles = Vector3.Lerp(PlayerMovement.transform.eulerAngles, new Vector3(x, 330, z), Time.fixedDeltaTime * mRotationSpeed);
                    PlayerMovement.DirectionX = 1.5f;
                }
            }
            else if (direction < -0.1f)
            {

                if (PlayerMovement.transform.eulerAngles.y < 359.1f && PlayerMovement.transform.eulerAngles.y > 300.1f)
                {
                    PlayerMovement.transform.eulerAngles = Vector3.Lerp(PlayerMovement.transform.eulerAngles, new Vector3(x, 360, z), Time.fixedDeltaTime * mRotationSpeed);
                    PlayerMovement.DirectionX = 1;

                }
                else if (PlayerMovement.transform.eulerAngles.y >= 359.1f)
                {
                    // This mirrors the case above: yaw at 359.1 or more snaps to 1.1, so the lerp
                    // toward 30 runs upward from there.
                    PlayerMovement.transform.eulerAngles = new Vector3(x, 1.1f, z);

                }
                else
                {
                    PlayerMovement.transform.eulerAngles = Vector3.Lerp(PlayerMovement.transform.eulerAngles, new Vector3(x, 30, z), Time.fixedDeltaTime * mRotationSpeed);
                    PlayerMovement.DirectionX = 1.5f;
                }
            }
            else
            {
                RotationForward();

            }

        }
        public void Exit()
        {

        }
        public void OnEvent()
        {

        }
    }
}
