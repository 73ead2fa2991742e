/*
 * Running state for a rival: on entry it picks a random sideways speed, and each frame it follows
 * the player's change in z, turns toward the player target and switches to Attack within 10 units.
 */
using UnityEngine;

namespace Enemy
{
    public class RunState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;

        float playerPositionZ;
        float currentDif;
        /// <summary>
        /// Null until the end of the first Execute, so the first frame only records the offset.
        /// </summary>
        float? previousDif;
        /// <summary>
        /// Picked again on every Enter, between 1.5 and 3.5 units per second.
        /// </summary>
        float randomSpeedZ;
        public RunState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
        }

        public void Enter()
        {
            EnemyMovement.Running = true;
            EnemyMovement.SetRunSpeed();
            randomSpeedZ = Random.Range(1.5f, 3.5f);
        }

        public void Execute()
        {
            // Follows the player's z shift since the last frame, so rivals slide across as far as
            // the player changes lane.
            playerPositionZ = EnemyMovement.EnemySpawn.PlayerTarget.transform.position.z;

            currentDif = EnemyMovement.FirstPlayerPositionZ - playerPositionZ;

            // Target z is shifted by the change in offset since the last frame. Example:
            // FirstPlayerPositionZ 0, player moving from z 0 to 1, previousDif 0 give currentDif
            // -1, so the target is one unit higher.
            Vector3 target = new Vector3(EnemyMovement.transform.position.x
                , EnemyMovement.transform.position.y
                , EnemyMovement.transform.position.z - currentDif + previousDif.GetValueOrDefault());

            // Moves only when the offset changed since the last frame; on the first frame
            // previousDif is null, so no move is made.
            if (previousDif != null && Mathf.Abs(currentDif - previousDif.Value) > float.Epsilon)
            {
                // The target is rebuilt each frame, so a frame's step is at most deltaTime *
                // randomSpeedZ.
                EnemyMovement.transform.position = Vector3.MoveTowards(EnemyMovement.transform.position, target,
                    Time.deltaTime * randomSpeedZ);
            }

            Vector3 lookPos = EnemyMovement.EnemySpawn.PlayerTarget.position - EnemyMovement.transform.position;
            Quaternion rotation = Quaternion.LookRotation(lookPos);

            EnemyMovement.transform.rotation = Quaternion.Slerp(EnemyMovement.transform.rotation,
                rotation,
                Time.deltaTime * 10);

            if (Vector3.Distance(EnemyMovement.EnemySpawn.PlayerTarget.position, EnemyMovement.transform.position) <
                10)
            {
                EnemyStateMachine.ChangeState(EnemyState.Attack);
            }

            previousDif = currentDif;
        }

        public void Exit()
        {
        }

        public void OnEvent()
        {
        }
    }
}
