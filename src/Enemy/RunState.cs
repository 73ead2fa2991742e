using UnityEngine;

namespace Enemy
{
    using UnityEngine;

    public class RunState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;

        float currentDif;
        float firstDif;
        float? secondDif;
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
            currentDif = EnemyMovement.EnemySpawn.PlayerTarget.transform.position.z;

            firstDif = EnemyMovement.FirstPlayerPositionZ - currentDif;

            Vector3 target = new Vector3(EnemyMovement.transform.position.x
                , EnemyMovement.transform.position.y
                , EnemyMovement.transform.position.z - firstDif + secondDif.GetValueOrDefault());

            // Moves only when the offset changed since the last frame; on the first frame
            // secondDif is null, so no move is made.
            if (secondDif != null && Mathf.Abs(firstDif - secondDif.Value) > float.Epsilon)
            {
                // Speed across is random per entry, between 1.5 and 3.5 units per second.
                EnemyMovement.transform.position = Vector3.MoveTowards(EnemyMovement.transform.position, target,
                    Time.deltaTime * randomSpeedZ);
            }

            Vector3 lookPos = EnemyMovement.EnemySpawn.PlayerTarget.position - EnemyMovement.transform.position;
            Quaternion rotation = Quaternion.LookRotation(lookPos);

            EnemyMovement.transform.rotation = Quaternion.Slerp(EnemyMovement.transform.rotation,
                rotation,
                Time.deltaTime * 10);

            // Within 10 units of the player the rival switches to Attack.
            if (Vector3.Distance(EnemyMovement.EnemySpawn.PlayerTarget.position, EnemyMovement.transform.position) <
                10)
            {
                EnemyStateMachine.ChangeState(EnemyState.Attack);
            }

            secondDif = firstDif;
        }

        public void Exit()
        {
        }

        public void OnEvent()
        {
        }
    }
}
