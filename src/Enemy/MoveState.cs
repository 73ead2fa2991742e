/*
 * Transition state: entering sets moveSpeed and Running, and updates the spawner's
 * LastEnemyPosition. The first Execute faces the player and hands straight over to Run. The enemy
 * becomes LastEnemyPosition only when its x is positive and greater than the current holder's x,
 * so the field tracks the furthest enemy along x.
 */
using UnityEngine;

namespace Enemy
{
    public class MoveState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;
        public MoveState(EnemyStateMachine enemyStateMachine,EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
        }

        public void Enter()
        {
            EnemyMovement.Running = true;
            EnemyMovement.SetMoveSpeed();
            if (EnemyMovement.transform.position.x > 0 && EnemyMovement.EnemySpawn.LastEnemyPosition != null)
            {
                if (EnemyMovement.transform.position.x > EnemyMovement.EnemySpawn.LastEnemyPosition.position.x)
                {
                    EnemyMovement.EnemySpawn.LastEnemyPosition = EnemyMovement.transform;
                }
            }
        }
        public void Execute()
        {
            EnemyMovement.transform.LookAt(EnemyMovement.EnemySpawn.PlayerTarget);
            EnemyStateMachine.ChangeState(EnemyState.Run);
        }
        public void Exit()
        {

        }

        public void OnEvent()
        {

        }
    }
}
