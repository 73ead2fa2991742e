/*
 * Enemy state that slows the enemy each frame until it is more than 10.1 units from the player,
 * then returns it to Run.
 */
using UnityEngine;

namespace Enemy
{
    public class CantAttackState:IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;

        public CantAttackState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
        }

        public void Enter()
        {
        }

        public void Execute()
        {
            
            // Scaled by frame time, so one second of frames takes 2 off Speed whatever the frame
            // rate.
            EnemyMovement.Speed -= Time.deltaTime*2;

            if (Vector3.Distance(EnemyMovement.EnemySpawn.PlayerTarget.position, EnemyMovement.transform.position) > 10.1f)
            {
                EnemyStateMachine.ChangeState(EnemyState.Run, false);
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
