/*
 * Idle player state: Enter fires the Idle trigger at normal animator speed, and Execute moves to
 * Run once StartGame is set and the mission is not complete.
 */
using UnityEngine;

namespace Player
{
    public class PlayerIdleState:IStateMachine
    {
        public PlayerStateMachine PlayerStateMachine;
        public PlayerMovement PlayerMovement;
       
        public PlayerIdleState(PlayerStateMachine playerStateMachine,PlayerMovement playerMovement)
        {
            this.PlayerMovement = playerMovement;
            this.PlayerStateMachine = playerStateMachine;
        }

        public void Enter()
        {
            PlayerMovement.PlayerAnimator.SetTrigger("Idle");
            PlayerMovement.PlayerAnimator.speed = 1;
        }

        public void Execute()
        {
       
            if (PlayerMovement.StartGame&& !PlayerMovement.CharacterManager.IngameManager.MissionCompleted)
            {
                PlayerStateMachine.ChangeState(PlayerState.Run);
            }
        }

        public void Exit()
        {
            // Clearing the trigger stops an unconsumed Idle request from firing after the state
            // has been left.
            PlayerMovement.PlayerAnimator.ResetTrigger("Idle");
        }
        public void OnEvent()
        {

        }
    }
}
