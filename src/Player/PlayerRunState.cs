/*
 * Run player state. Enter clears leftover character and ball effects, hides the boost overlay and
 * marks the player running so PlayerGeneralState starts moving it. It then fires the Run trigger,
 * sets speed from the character item, calls PlayInvokePlayer and plays the running sound.
 */
using DG.Tweening;
using UnityEngine;

namespace Player
{
    public class PlayerRunState:IStateMachine
    {
        public PlayerStateMachine PlayerStateMachine;
        public PlayerMovement PlayerMovement;
        private float mCurrentSpeed;

        public PlayerRunState(PlayerStateMachine playerStateMachine,PlayerMovement playerMovement)
        {
            this.PlayerMovement = playerMovement;
            this.PlayerStateMachine = playerStateMachine;
        }

        public void Enter()
        {

            PlayerMovement.CharacterManager.IngameManager.EffectManager.StopCharacterEffect();
            PlayerMovement.CharacterManager.IngameManager.EffectManager.StopBallEffect();
            // Close sets alpha to 0 and turns off interaction and raycast blocking on the overlay.
            PlayerMovement.CharacterManager.IngameManager.IngameUIManager.BoostEffect.Close();
            PlayerMovement.IsRunning = true;
            PlayerMovement.PlayerAnimator.SetTrigger("Run");
            PlayerMovement.CharacterManager.SetPlayerSpeedWithAnimationSpeed(PlayerMovement.CharacterManager.CharacterItem.Speed);
            PlayerMovement.PlayInvokePlayer();
            PlayerMovement.CharacterManager.IngameManager.WebConnection.SoundManager.PlayPlayerInteractionSound(PlayerInteractions.KOSMA, true);
        }

        public void Execute()
        {
         
            
        }

        public void Exit()
        {
            // StopInvokePlayer pairs with PlayInvokePlayer in Enter. IsRunning is left true on
            // exit.
            PlayerMovement.PlayerAnimator.ResetTrigger("Run");
            PlayerMovement.StopInvokePlayer();
        }
        public void OnEvent()
        {

        }
    }
}
