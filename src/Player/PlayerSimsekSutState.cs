/*
 * Plays the SimsekSut animation. Enter fires its trigger, resets animator speed to 1 and stores
 * the clip length both in this state and in PlayerMovement.CurrentAnimationLength.
 */
using UnityEngine;

namespace Player
{
    public class PlayerSimsekSutState:IStateMachine
    {
        public PlayerStateMachine PlayerStateMachine;
        public PlayerMovement PlayerMovement;
        private float duration = 0;
        private float animationLenght;
        private string mAnimationStateName = "SimsekSut";
        public PlayerSimsekSutState(PlayerStateMachine playerStateMachine,PlayerMovement playerMovement)
        {
            this.PlayerMovement = playerMovement;
            this.PlayerStateMachine = playerStateMachine;
        }

        public void Enter()
        {
            PlayerMovement.PlayerAnimator.SetTrigger(mAnimationStateName);
            PlayerMovement.PlayerAnimator.speed = 1;
            this.animationLenght = this.PlayerMovement.CurrentAnimationLength = this.PlayerStateMachine.GetAnimationLength(mAnimationStateName);
          
        }

        /// <summary>
        /// Execute is empty and duration never advances, so nothing in this class leaves the state;
        /// Exit only zeroes it.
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
