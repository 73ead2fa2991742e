/*
 * Attack state in which the enemy turns toward the player and is driven forward by GeneralState,
 * with its z pinned to the player's z so it closes along x only. Once the player's x plus 0.5
 * reaches the enemy's x, it reports a collision to PlayerMovement on every step the condition
 * holds.
 */
using UnityEngine;

namespace Enemy
{
    public class FaceAttackState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;
        float direction;
        float value;
        Vector3 lookPos;
        Quaternion rotation;
        public FaceAttackState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
        }

        public void Enter()
        {
            EnemyMovement.transform.LookAt(EnemyMovement.EnemySpawn.PlayerTarget);
            EnemyMovement.Running = true;
            EnemyMovement.AttackisOn = true;
            // Running plus AttackisOn makes GeneralState move the enemy forward at Speed along its
            // facing.
            EnemyMovement.SetRunSpeed();
            value = 1f;
        }
        public void Execute()
        {
            EnemyMovement.transform.position = new Vector3(EnemyMovement.transform.position.x, EnemyMovement.transform.position.y, EnemyMovement.EnemySpawn.PlayerTarget.position.z);
            if (EnemyMovement.EnemySpawn.PlayerTarget.position.x + 0.5f >= EnemyMovement.transform.position.x)
            {
                EnemyMovement.EnemySpawn.PlayerMovement.CollisionEnemy(EnemyMovement);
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
