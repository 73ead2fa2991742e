/*
 * Start state for regular modes: the enemy stands in the stadium, faces the player, and switches
 * to Move once the spawner's CanMovement is set. Entering it stops movement, records the player's
 * z, clears the two Tokez triggers, and re-randomises the run animation speed.
 */
using Player;
using UnityEngine;

namespace Enemy
{
    public class IdleState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;
        public IdleState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
            // Runs once when the machine builds its states, so a new enemy starts in the stadium
            // with attack mode off.
            EnemyMovement.inStadium = true;
            EnemyMovement.AttackisOn = false;
        }

        public void Enter()
        {
            EnemyMovement.Running = false;
            EnemyMovement.inStadium = true;
            EnemyMovement.FirstPlayerPositionZ = EnemyMovement.EnemySpawn.CharacterManager.PlayerMovement.transform.position.z;
            EnemyMovement.Anim.ResetTrigger(EnemyMovement.ANIMATOR_TOKEZ_ONE);
            EnemyMovement.Anim.ResetTrigger(EnemyMovement.ANIMATOR_TOKEZ_TWO);
            EnemyMovement.SetAnimationSpeed();

        }
        public void Execute()
        {
            EnemyMovement.transform.LookAt(EnemyMovement.EnemySpawn.PlayerTarget);
            if (EnemyMovement.EnemySpawn.CanMovement)
            {
                EnemyStateMachine.ChangeState(EnemyState.Move);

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
