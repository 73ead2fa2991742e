/*
 * Plays one of two animations, chosen by the player's z position, and publishes the chosen clip's
 * length to PlayerMovement.CurrentAnimationLength.
 */
using UnityEngine;

namespace Player
{
    public class PlayerOrtaState:IStateMachine
    {
        public PlayerStateMachine PlayerStateMachine;
        public PlayerMovement PlayerMovement;
        private string mAnimationStateLeftName = "SolOrta";
        private string mAnimationStateRightName = "SagOrta";

        public PlayerOrtaState(PlayerStateMachine playerStateMachine,PlayerMovement playerMovement)
        {
            this.PlayerMovement = playerMovement;
            this.PlayerStateMachine = playerStateMachine;
        }

        public void Enter()
        {
            // A z above 0 picks mAnimationStateLeftName, and a z of exactly 0 or below picks
            // mAnimationStateRightName.
            string animState = this.PlayerMovement.transform.position.z > 0 ? mAnimationStateLeftName : mAnimationStateRightName;
            PlayerMovement.PlayerAnimator.speed = 1;
            // The length is read before the trigger fires, from the first clip whose name contains
            // the chosen state name.
            this.PlayerMovement.CurrentAnimationLength = this.PlayerStateMachine.GetAnimationLength(animState);
            PlayerMovement.PlayerAnimator.SetTrigger(animState);
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            Debug.Log("Diger karaktere gec");
        }
        public void OnEvent()
        {

        }
    }
}
