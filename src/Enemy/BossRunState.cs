/*
 * Boss state that chases the player while weaving sideways. Each frame it turns toward the player
 * and slides its z toward one of two edges set two units either side of the player's z. On
 * reaching an edge it recomputes both edges from the player's current z and heads for the other
 * one. Enter records the boss as the spawner's last enemy position and sets run speed, and the
 * state switches to BossAttack once the boss is within 6 units of the player.
 */
using System;
using UnityEngine;

namespace Enemy
{
    public class BossRunState:IStateMachine
    {
        public EnemyStateMachine EnemyStateMachine;
        public EnemyMovement EnemyMovement;

        private float mLeftSide;
        private float mRightSide;
        private float mCurrentZPosition;
        /// <summary>
        /// Starts false, so the first leg heads for mRightSide; Enter does not reset it.
        /// </summary>
        private bool isLeftSide;

        public BossRunState(EnemyStateMachine enemyStateMachine, EnemyMovement enemyMovement)
        {
            EnemyStateMachine = enemyStateMachine;
            EnemyMovement = enemyMovement;
            EnemyMovement.inStadium = true;
        }

        public void Enter()
        {
            EnemyMovement.isBoss = true;
            EnemyMovement.EnemySpawn.LastEnemyPosition = EnemyMovement.transform;
            EnemyMovement.Running = true;
            EnemyMovement.inStadium = true;
            var target = EnemyMovement.EnemySpawn.PlayerTarget;
            EnemyMovement.transform.LookAt(target);
            EnemyMovement.SetRunSpeed();
            // Example: with the player at z 0 the edges are +2 and -2. A boss entering at z 3
            // slides to -2 at 5 units per second, which takes one second, and then turns toward an
            // edge recomputed from the player's z at that moment.
            mLeftSide = target.position.z + 2;
            mRightSide = target.position.z - 2;
            // The weave starts from where the boss stands.
            mCurrentZPosition = EnemyMovement.transform.position.z;
        }

        public void Execute()
        {
            Vector3 lookPos = EnemyMovement.EnemySpawn.PlayerTarget.position - EnemyMovement.transform.position;
            Quaternion rotation = Quaternion.LookRotation(lookPos);
            EnemyMovement.transform.rotation = Quaternion.Slerp(EnemyMovement.transform.rotation, rotation, Time.deltaTime * 10);

            if (isLeftSide)
            {
                mCurrentZPosition = Mathf.MoveTowards(mCurrentZPosition, mLeftSide, Time.deltaTime * 5);
                EnemyMovement.transform.position = new Vector3(EnemyMovement.transform.position.x, EnemyMovement.transform.position.y, mCurrentZPosition);
                // The left edge counts as reached within 0.1 units.
                if (Math.Abs(mCurrentZPosition - mLeftSide) < 0.1f)
                {
                    SetCornerPositions();
                    isLeftSide = !isLeftSide;
                }
            }
            else
            {
                mCurrentZPosition = Mathf.MoveTowards(mCurrentZPosition, mRightSide, Time.deltaTime * 5);
                EnemyMovement.transform.position = new Vector3(EnemyMovement.transform.position.x, EnemyMovement.transform.position.y, mCurrentZPosition);
                // Mathf.MoveTowards returns the target itself once it is within one step, so the
                // difference becomes exactly zero and this test passes on arrival.
                if (Math.Abs(mCurrentZPosition - mRightSide) < float.Epsilon)
                {
                    SetCornerPositions();
                    isLeftSide =!isLeftSide;
                }
            }

            // The distance is measured in 3D; below 6 units the weave ends and BossAttack takes
            // over.
            if (Vector3.Distance(EnemyMovement.EnemySpawn.PlayerTarget.position, EnemyMovement.transform.position) < 6)
            {
                EnemyStateMachine.ChangeState(EnemyState.BossAttack, false);
            }
        }

        public void Exit()
        {
        }

        public void OnEvent()
        {
        }

        /// <summary>
        /// Runs only when an edge is reached, so the edges follow the player in steps rather than
        /// every frame.
        /// </summary>
        private void SetCornerPositions()
        {
            var target = EnemyMovement.EnemySpawn.PlayerTarget;

            mLeftSide = target.position.z + 2;
            mRightSide = target.position.z - 2;
        }
    }
}
