/*
 * Rival state that only turns the rival each frame, toward a point 1 unit along x from the player
 * target on the rival's side, without moving it.
 */
using UnityEngine;

namespace Enemy
{
    public class SlipAttackState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;

        private float direction;
        private Vector3 lookPos;
        private Quaternion rotation;

        public SlipAttackState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
        }

        public void Enter()
        {
        }

        public void Execute()
        {
            // Example: player x 10 and rival x 5 give direction -1, so the rival faces x 9, easing
            // in at a Slerp rate of deltaTime * 10.
            direction = EnemyMovement.EnemySpawn.PlayerTarget.position.x > EnemyMovement.transform.position.x ? -1 : 1;
            lookPos = EnemyMovement.EnemySpawn.PlayerTarget.position + new Vector3(1, 0, 0) * direction -
                      EnemyMovement.transform.position;
            rotation = Quaternion.LookRotation(lookPos);

            EnemyMovement.transform.rotation = Quaternion.Slerp(EnemyMovement.transform.rotation,
                rotation,
                Time.deltaTime * 10);
        }

        public void Exit()
        {
        }

        public void OnEvent()
        {
        }
    }
}
