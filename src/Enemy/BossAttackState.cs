/*
 * Boss state that keeps turning the boss toward the player while the player's x lies behind the
 * boss's; it has no transition out of its own.
 */
using UnityEngine;

namespace Enemy
{
    public class BossAttackState:IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;
        private float direction;

        private float offsetX;
        private Vector3 lookPos;
        private Quaternion rotation;

        /// <summary>
        /// Building the state already marks the boss as in the stadium with attacking off; Enter is
        /// what switches attacking on.
        /// </summary>
        public BossAttackState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
            EnemyMovement.inStadium = true;
            EnemyMovement.AttackisOn = false;
        }

        public void Enter()
        {
            offsetX = 1f;
            EnemyMovement.AttackisOn = true;
        }

        public void Execute()
        {
            // This only runs while the boss's x is at least offsetX (1) past the player's x. Under
            // that condition direction is always 1, so the boss faces a point 1 unit ahead of the
            // player.
            if (EnemyMovement.EnemySpawn.PlayerTarget.position.x + offsetX <= EnemyMovement.transform.position.x)
            {
                direction = EnemyMovement.EnemySpawn.PlayerTarget.position.x > EnemyMovement.transform.position.x
                    ? -1
                    : 1;
                
                // lookPos runs from the boss to a point offsetX along x from the player, and
                // LookRotation turns it into the wanted facing.
                lookPos = EnemyMovement.EnemySpawn.PlayerTarget.position + new Vector3(offsetX, 0, 0)*direction - EnemyMovement.transform.position;
                rotation = Quaternion.LookRotation(lookPos);
                // Quaternion.Slerp clamps its factor, so deltaTime*10 closes about a sixth of the
                // gap per frame at 60 fps and closes all of it on a frame of 0.1 s or longer.
                EnemyMovement.transform.rotation = Quaternion.Slerp(EnemyMovement.transform.rotation, rotation, Time.deltaTime * 10);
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
