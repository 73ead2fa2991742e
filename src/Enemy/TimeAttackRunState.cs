/*
 * Time-attack running state that acts only on entry, starting the rival at its run speed with
 * attacks on; Execute and Exit do nothing.
 */
namespace Enemy
{
    using UnityEngine;

    public class TimeAttackRunState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;

        public TimeAttackRunState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
        }

        public void Enter()
        {
            EnemyMovement.Running = true;
            EnemyMovement.SetRunSpeed();
            EnemyMovement.AttackisOn = true;
        }

        public void Execute()
        {
        }

        public void Exit()
        {
        }

        public void OnEvent()
        {
        }
    }
}
