/*
 * Rival state whose entry fires one of two animator triggers at random, keeps the rival running
 * and moves its CharacterController center 10 units back on x. Exit resets that trigger, restores
 * the saved center and clears the hit markers, so it relies on Enter having run first.
 */
using DG.Tweening;
using UnityEngine;

namespace Enemy
{
    public class TokezState : IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;

        Vector3 mCurrentCenter;
        /// <summary>
        /// Added to the controller center on entry; exit undoes it by restoring mCurrentCenter.
        /// </summary>
        Vector3 mTransientCenter = new Vector3(-10, 0, 0);

        string mCurrentAnimator;

        public TokezState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
        }

        public void Enter()
        {
            // Integer Random.Range leaves out the maximum, so only 0 or 1 comes back and one of
            // the two cases always runs.
            int randomAnimation = Random.Range(0, 2);

            switch (randomAnimation)
            {
                case 0:
                    mCurrentAnimator = EnemyMovement.ANIMATOR_TOKEZ_ONE;
                    break;
                case 1:
                    mCurrentAnimator = EnemyMovement.ANIMATOR_TOKEZ_TWO;
                    break;
            }

            Logger.Log("Tokez.Enter", LogLevel.Editor);

            EnemyMovement.Anim.SetTrigger(mCurrentAnimator);
            EnemyMovement.Running = true;
            EnemyMovement.SetRunSpeed();
                
            mCurrentCenter = EnemyMovement.CharacterController.center;
            EnemyMovement.CharacterController.center += mTransientCenter;
        }

        public void Execute()
        {
        }

        public void Exit()
        {
            EnemyMovement.Anim.ResetTrigger(mCurrentAnimator);
            // Clears the hit rival held by the in-game spawner as well as this rival's isHitted
            // flag.
            EnemyMovement.EnemySpawn.CharacterManager.IngameManager.EnemySpawn.HittedEnemy = null;
            EnemyMovement.isHitted = false;
            EnemyMovement.CharacterController.center = mCurrentCenter;
        }

        public void OnEvent()
        {
        }
    }
}
