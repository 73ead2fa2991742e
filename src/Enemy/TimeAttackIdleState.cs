/*
 * Standing state for time-attack rivals: on entry it stops the rival and makes it the spawner's
 * LastEnemyPosition, and each frame it holds the yaw at 270 degrees until the spawner's
 * CanMovement sends it to TimeAttackRun.
 */
using UnityEngine;

namespace Enemy
{
    public class TimeAttackIdleState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;

        public TimeAttackIdleState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
            // Set at construction as well as on Enter, with attacks off from the start.
            EnemyMovement.inStadium = true;
            EnemyMovement.AttackisOn = false;
        }

        public void Enter()
        {
            EnemyMovement.EnemySpawn.LastEnemyPosition = EnemyMovement.transform;
            EnemyMovement.Running = false;
            EnemyMovement.inStadium = true;
        }

        public void Execute()
        {
            EnemyMovement.transform.eulerAngles = new Vector3(0, 270, 0);
            if (EnemyMovement.EnemySpawn.CanMovement)
            {
                EnemyStateMachine.ChangeState(EnemyState.TimeAttackRun);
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
