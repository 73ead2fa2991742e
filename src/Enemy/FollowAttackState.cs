/*
 * Chasing attack: entering gives a +2 speed burst that drains at 3 units per second while the
 * enemy turns toward the player, so the burst is spent after about 0.67 s. Moving more than 10.1
 * away from the player returns it to Run. If the drain pushes Speed below zero, GeneralState sends
 * it to Dead.
 */
using UnityEngine;

namespace Enemy
{
    public class FollowAttackState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;
        Vector3 lookPos;
        Quaternion rotation;
        public FollowAttackState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
        }

        public void Enter()
        {
            EnemyMovement.IncreaseSpeed(2);
        }
        public void Execute()
        {
            if (Vector3.Distance(EnemyMovement.EnemySpawn.PlayerTarget.position, EnemyMovement.transform.position) > 10.1f)
            {
                EnemyStateMachine.ChangeState(EnemyState.Run);
                return;
            }
            EnemyMovement.DecreaseSpeed(Time.deltaTime * 3);
            lookPos = EnemyMovement.EnemySpawn.PlayerTarget.position + new Vector3(0, 0, 0) - EnemyMovement.transform.position;
            rotation = Quaternion.LookRotation(lookPos);
            // The rotation eases toward the player, closing about a tenth per step at a 0.01 s
            // delta instead of snapping.
            EnemyMovement.transform.rotation = Quaternion.Slerp(EnemyMovement.transform.rotation, rotation, Time.deltaTime * 10);
        }
        public void Exit()
        {

        }

        public void OnEvent()
        {

        }
    }
}
