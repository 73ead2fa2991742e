/*
 * Decides on entry what a knocked-out enemy does. While it is still ahead of the player on x, it
 * returns to Run. Otherwise it stops, leaves the stadium and goes passive. In Time Attack it then
 * dribbles and triggers a substitution; in other modes it joins the spawner's queue.
 */
using UnityEngine;

namespace Enemy
{
    public class DeadState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;

        public DeadState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            this.EnemyStateMachine = enemyStateMachine;
            this.EnemyMovement = enemyMovement;
        }

        public void Enter()
        {
            if (EnemyMovement.transform.position.x > EnemyMovement.EnemySpawn.CharacterManager.PlayerMovement.transform.position.x)
                EnemyStateMachine.ChangeState(EnemyState.Run, false);

            else
            {
                EnemyMovement.Running = false;
                EnemyMovement.inStadium = false;
                EnemyMovement.Passive();
                // Here the mode comes from WebConnection.GameType, while AttackState reads
                // CurrentGameType.
                if (EnemyMovement.EnemySpawn.CharacterManager.IngameManager.WebConnection.GameType ==
                    GameType.TimeAttack)
                {
                    EnemyMovement.Dribble();
                    EnemyMovement.EnemySpawn.Substitution();
                }
                else
                {
                    EnemyMovement.EnemySpawn.QueueEnemies.Add(EnemyMovement);
                }

                // Bosses also drop their treasure here, and Exit clears isBoss so the flag does
                // not carry into the next state.
                if (EnemyMovement.isBoss)
                {
                    EnemyMovement.BossTreasure();
                }
            }
        }
        public void Execute()
        {
        }

        public void Exit()
        {
            EnemyMovement.isBoss = false;
        }

        public void OnEvent()
        {
        }
    }
}
