/*
 * Shared step that runs after the current state every physics tick, only while time isn't paused
 * and the enemy is Running. It moves the enemy, then sends it to Dead when it falls too far behind
 * the player or has a negative speed.
 */
using UnityEngine;
using Player;

namespace Enemy
{
    public class GeneralState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;

        public GeneralState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
        }

        public void Enter()
        {

        }
        public void Execute()
        {
            if (Time.timeScale != 0 && EnemyMovement.Running)
            {
                if (EnemyMovement.AttackisOn)
                {
                    // Direction and speed are rebuilt only on the ground. In the air, the last
                    // horizontal velocity is kept while gravity keeps lowering y.
                    if (EnemyMovement.CharacterController.isGrounded)
                    {
                        EnemyMovement.moveDirection = new Vector3(0, 0, 1);
                        EnemyMovement.moveDirection = EnemyMovement.transform.TransformDirection(EnemyMovement.moveDirection);
                        EnemyMovement.moveDirection *= EnemyMovement.Speed;
                    }
                    EnemyMovement.moveDirection.y -= EnemyMovement.Gravity * Time.deltaTime;
                    EnemyMovement.CharacterController.Move(EnemyMovement.moveDirection * Time.deltaTime);
                }
                else
                {
                    // Outside attack mode, the enemy heads for Target at a fixed 5 units per
                    // second regardless of Speed, and stops within 0.1 of it.
                    Vector3 direction = EnemyMovement.Target.position - EnemyMovement.transform.position;
                    if (direction.magnitude > 0.1f)
                    {
                        direction = direction.normalized * 5f;
                        EnemyMovement.CharacterController.Move(direction * Time.deltaTime);
                    }
                }
                // An enemy whose x is more than EnemyLostOnScreen behind the player's x is
                // removed.
                if (EnemyMovement.EnemySpawn.PlayerTarget.position.x - EnemyMovement.EnemySpawn.CharacterManager.IngameManager.CurrentGameMode.EnemyLostOnScreen > EnemyMovement.transform.position.x)
                {
                    EnemyStateMachine.ChangeState(EnemyState.Dead);
                }
                else if(EnemyMovement.EnemySpawn.PlayerTarget.position.x > EnemyMovement.transform.position.x)
                {
                    // An enemy the player has already passed on x is also removed if it is more
                    // than 6 away on z.
                    if(EnemyMovement.EnemySpawn.PlayerTarget.position.z+6 < EnemyMovement.transform.position.z || EnemyMovement.EnemySpawn.PlayerTarget.position.z-6 > EnemyMovement.transform.position.z)
                    {
                        EnemyStateMachine.ChangeState(EnemyState.Dead);
                    }
                }


                if (EnemyMovement.Speed < 0)
                {
                    EnemyStateMachine.ChangeState(EnemyState.Dead);
                }
            }
        }
        public void Exit()
        {
            EnemyMovement.Anim.SetBool("Idle", false);
        }
        public void OnEvent()
        {

        }
    }
}
