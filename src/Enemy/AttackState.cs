/*
 * Enemy state that raises the enemy's speed on entry and then, at once, hands control to another
 * state picked at random from the options the current game type allows.
 */
using UnityEngine;

namespace Enemy
{
    public class AttackState:IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;
        int limitAttackType;
        public AttackState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
        }

        public void Enter()
        {
            EnemyMovement.AttackisOn = true;
            EnemyMovement.IncreaseSpeed(1);
            limitAttackType = 1;
            if (EnemyMovement.EnemySpawn.CharacterManager.IngameManager.CurrentGameType== GameType.SituationMode ||
                EnemyMovement.EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.CupMode)
            {
                limitAttackType = 2;
            }
            else if (EnemyMovement.EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.TimeAttack)
            {
                limitAttackType = 1;
            }
            // Random.Range with ints excludes the upper bound. A limit of 1 always yields 1, which
            // is CantAttack. A limit of 2 yields 1 or 2 with equal odds, so Situation and Cup
            // modes may follow-attack but Time Attack never does.
            var decision = Random.Range(1, limitAttackType + 1);
            switch (decision)
            {
                case 1:
                    EnemyStateMachine.ChangeState(EnemyState.CantAttack, false);
                    break;
                case 2:
                    EnemyStateMachine.ChangeState(EnemyState.FollowAttack,false);
                    break;
            }
        }

        /// <summary>
        /// Empty; the whole decision is made once in Enter.
        /// </summary>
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
