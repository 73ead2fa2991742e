/*
 * Decides on entry what a defeated boss does. While its x is still greater than the player's, it
 * goes back to BossRun. Otherwise it stops running, leaves the stadium, goes passive, asks the
 * spawner for a substitution and gives out the boss treasure.
 */
namespace Enemy
{
    public class BossDeadState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;
       

        /// <summary>
        /// These flags are set on the shared EnemyMovement when the state object is built, not each
        /// time it is entered.
        /// </summary>
        public BossDeadState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
            EnemyMovement.inStadium = true;
            EnemyMovement.AttackisOn = false;
        }

        public void Enter()
        {
            if (EnemyMovement.transform.position.x > EnemyMovement.EnemySpawn.CharacterManager.PlayerMovement.transform.position.x)
            {
                EnemyStateMachine.ChangeState(EnemyState.BossRun, false);
            }
            else
            {
                EnemyMovement.Running = false;
                EnemyMovement.inStadium = false;
                EnemyMovement.Passive();
                EnemyMovement.EnemySpawn.Substitution();
                EnemyMovement.BossTreasure();
               
            }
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
