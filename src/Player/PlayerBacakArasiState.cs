/*
 * Player state that does work only on entry. Enter fires the BacakArasi animator trigger, sets
 * normal animator speed and records that clip's length on PlayerMovement through
 * PlayerStateMachine; Execute, Exit and OnEvent do nothing.
 */
namespace Player
{
    public class PlayerBacakArasiState:IStateMachine
    {
        public PlayerStateMachine PlayerStateMachine;

        /// <summary>
        /// This string serves as both the trigger name and the key for the length lookup, so both
        /// must match.
        /// </summary>
        private string mAnimationStateName = "BacakArasi";

        public PlayerMovement PlayerMovement;

        public PlayerBacakArasiState(PlayerStateMachine playerStateMachine, PlayerMovement playerMovement)
        {
            PlayerMovement = playerMovement;
            PlayerStateMachine = playerStateMachine;
        }

        public void Enter()
        {
            PlayerMovement.PlayerAnimator.SetTrigger(mAnimationStateName);
            PlayerMovement.PlayerAnimator.speed = 1f;
            PlayerMovement.CurrentAnimationLength = PlayerStateMachine.GetAnimationLength(mAnimationStateName);
        }

        public void Execute()
        {
            

        }

        public void Exit()
        {
        }

        public void OnEvent()
        {
        }
    }
}
