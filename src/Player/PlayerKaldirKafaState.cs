/*
 * Plays the KaldirKafa animation. Enter stores the clip length into both animationLenght and
 * PlayerMovement.CurrentAnimationLength, then resets animator speed to 1 and fires the trigger.
 */
using UnityEngine;

namespace Player
{
    public class PlayerKaldirKafaState:IStateMachine
    {
        public PlayerStateMachine PlayerStateMachine;
        public PlayerMovement PlayerMovement;
        private float duration = 0;
        private float animationLenght;
        private string mAnimationStateName = "KaldirKafa";
        public PlayerKaldirKafaState(PlayerStateMachine playerStateMachine,PlayerMovement playerMovement)
        {
            this.PlayerMovement = playerMovement;
            this.PlayerStateMachine = playerStateMachine;
        }

        public void Enter()
        {  
            this.animationLenght = this.PlayerMovement.CurrentAnimationLength = this.PlayerStateMachine.GetAnimationLength(mAnimationStateName);
            PlayerMovement.PlayerAnimator.speed = 1;
            PlayerMovement.PlayerAnimator.SetTrigger(mAnimationStateName);
        }

        /// <summary>
        /// Execute is empty and duration is never advanced, so nothing in this class leaves the
        /// state; Exit only zeroes duration.
        /// </summary>
        public void Execute()
        {


        }

        public void Exit()
        {
            duration = 0;
        }
        public void OnEvent()
        {

        }
    }
}
