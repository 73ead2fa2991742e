/*
 * Per-enemy state machine: builds one instance of every enemy state, picks a start state from the
 * boss flag or the game type, and enters it. Each Execute call runs the current state and then
 * GeneralState, which is always stepped alongside whatever state is current. States move between
 * each other through ChangeState, which keeps the previous state for BackToPreviousState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Enemy
{
    public class EnemyStateMachine
    {
        public Dictionary<string, Action> callBack = new Dictionary<string, Action>();

        public EnemyMovement EnemyMovement;

        public IStateMachine mGeneralState;
        public IStateMachine mCurrentState;
        public IStateMachine mPreviousState;
        /// <summary>
        /// States are found by casting an EnemyState value to an index, so the add order below must
        /// match the enum values.
        /// </summary>
        private List<IStateMachine> mState = new List<IStateMachine>();

        public EnemyStateMachine(EnemyMovement enemyMovement, bool isBoss = false)
        {
            EnemyMovement = enemyMovement;
            Initialize(isBoss);
            InitializeEvents();
        }

        private void Initialize(bool isBoss)
        {
            mState.Add(new IdleState(this, EnemyMovement));
            mState.Add(new MoveState(this, EnemyMovement));
            mState.Add(new RunState(this, EnemyMovement));
            mState.Add(new TokezState(this, EnemyMovement));
            mState.Add(new AttackState(this, EnemyMovement));
            mState.Add(new SlipAttackState(this, EnemyMovement));
            mState.Add(new FollowAttackState(this, EnemyMovement));
            mState.Add(new CantAttackState(this, EnemyMovement));
            mState.Add(new FaceAttackState(this, EnemyMovement));
            mState.Add(new DeadState(this, EnemyMovement));
            mState.Add(new TimeAttackIdleState(this, EnemyMovement));
            mState.Add(new TimeAttackRunState(this, EnemyMovement));
            mState.Add(new BossRunState(this, EnemyMovement));
            mState.Add(new BossAttackState(this, EnemyMovement));
            mState.Add(new GeneralState(this,EnemyMovement));
            if (isBoss)
                mCurrentState = mState[(int)EnemyState.BossRun];
            else
            {
                if (EnemyMovement.EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.MainGame || EnemyMovement.EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.RunToGoal || EnemyMovement.EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.CupMode || EnemyMovement.EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.Training)
                {
                    mCurrentState = mState[(int)EnemyState.Idle];
                }
                else if (EnemyMovement.EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.TimeAttack)
                {
                    mCurrentState = mState[(int)EnemyState.TimeAttackIdle];
                }
                else
                {
                    Debug.LogError("Kupa modunu eklemelisin !!!!");
                }
            }
            mCurrentState.Enter();
            // GeneralState is added last, so it is the final entry.
            mGeneralState = mState[mState.Count - 1];
        }

        private void InitializeEvents()
        {

        }

        public void Enter() { mCurrentState.Enter(); }
        public void Execute() { mCurrentState.Execute(); mGeneralState.Execute(); }
        public void Exit() { mCurrentState.Exit(); }
        public void OnEvent() { mCurrentState.OnEvent(); }

        /// <summary>
        /// Switching to the state that is already current is ignored unless force is set. In that
        /// case Exit and Enter run on the same state, which restarts it.
        /// </summary>
        public void ChangeState(EnemyState enemyState, bool force = false)
        {
            IStateMachine nextState = mState[(int)enemyState];
            if (nextState != mCurrentState || force)
            {
                mCurrentState.Exit();
                mPreviousState = mCurrentState;
                mCurrentState = nextState;
                mCurrentState.Enter();
            }
        }
        /// <summary>
        /// Returns to the recorded previous state without updating mPreviousState itself.
        /// </summary>
        public void BackToPreviousState()
        {
            if (mCurrentState != mPreviousState)
            {
                mCurrentState.Exit();
                mCurrentState = mPreviousState;
                mCurrentState.Enter();
            }
        }
    }
}
