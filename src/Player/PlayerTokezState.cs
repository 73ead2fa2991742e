/*
 * Timed reaction state. Enter picks one of two triggers at random, calls BackRePosition(10),
 * repositions the enemy and records the chosen clip's length. Execute then returns to Run once
 * that much time has passed.
 */
using UnityEngine;

namespace Player
{
    public class PlayerTokezState:IStateMachine
    {
        public PlayerStateMachine PlayerStateMachine;
        public PlayerMovement PlayerMovement;
        private float duration = 0;
        private float animationLenght;
        private string mAnimationStateName = "Tokez";
        private string mAnimationOtherStateName = "Tricked";
        public PlayerTokezState(PlayerStateMachine playerStateMachine,PlayerMovement playerMovement)
        {
            this.PlayerMovement = playerMovement;
            this.PlayerStateMachine = playerStateMachine;
        }

        public void Enter()
        {
            // Random.Range(0, 2) on ints yields 0 or 1, so each trigger is chosen about half the
            // time.
            var random = Random.Range(0, 2);
            string animState = random == 1 ? mAnimationStateName : mAnimationOtherStateName;
            PlayerMovement.PlayerAnimator.SetTrigger(animState);
            PlayerMovement.BackRePosition(10);
            PlayerMovement.SetEnemyNewPosition(PlayerMovement.PlayerEnemyDifferentPos);
            this.animationLenght = this.PlayerMovement.CurrentAnimationLength = this.PlayerStateMachine.GetAnimationLength(animState);
            PlayerMovement.PlayerAnimator.speed = 1;
        }

        public void Execute()
        {
            duration += Time.deltaTime;
            // For example, a 1.2 s clip at 60 fps reaches its length after about 72 frames;
            // animator speed 1 keeps clip time and real time in step.
            if (duration >= animationLenght)
            {
                PlayerStateMachine.ChangeState(PlayerState.Run);
            }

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
