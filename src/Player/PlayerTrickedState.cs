/*
 * Timed reaction state that plays Tricked at animator speed 1 and returns to Run once elapsed time
 * reaches the clip length.
 */
using UnityEngine;

namespace Player
{
    public class PlayerTrickedState : IStateMachine
    {
        public PlayerStateMachine PlayerStateMachine;
        public PlayerMovement PlayerMovement;
        private float duration = 0;
        private float animationLenght;
        private string mAnimationStateName = "Tricked";
        public PlayerTrickedState(PlayerStateMachine playerStateMachine, PlayerMovement playerMovement)
        {
            this.PlayerMovement = playerMovement;
            this.PlayerStateMachine = playerStateMachine;
        }

        public void Enter()
        {
            PlayerMovement.PlayerAnimator.SetTrigger(mAnimationStateName);
            PlayerMovement.PlayerAnimator.speed = 1;
            // Unlike the other action states, this one keeps the length only locally and does not
            // update PlayerMovement.CurrentAnimationLength.
            animationLenght = this.PlayerStateMachine.GetAnimationLength(mAnimationStateName);
        }

        public void Execute()
        {
            duration += Time.deltaTime;
            if (duration >= animationLenght)
            {
                PlayerStateMachine.ChangeState(PlayerState.Run);
            }

        }

        public void Exit()
        {
            // Resetting duration lets the next entry time the clip from zero.
            duration = 0;
        }
        public void OnEvent()
        {

        }
    }
}
