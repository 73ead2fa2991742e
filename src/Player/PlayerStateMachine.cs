/*
 * Finite state machine for the player. Each state object is built once and held in mState, looked
 * up by casting a PlayerState value to an index, so the insertion order in Initialize must match
 * the enum values. Execute runs the current state and then the general state, so the general state
 * runs every frame whichever state is current. ChangeState and BackToPreviousState call Exit on
 * the old state before Enter on the new one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Player
{
    public class PlayerStateMachine
    {
        public PlayerMovement PlayerMovement;
        public Dictionary<string, Action> callBack = new Dictionary<string, Action>();
        public IStateMachine mCurrentState;
        public IStateMachine mGeneralState;
        public IStateMachine mPreviousState;
        private List<IStateMachine> mState = new List<IStateMachine>();

        #region public
        public PlayerStateMachine(PlayerMovement playerMovement)
        {
            this.PlayerMovement = playerMovement;
            Initialize();
            InitializeEvents();
        }

        #endregion

        #region private 

        private void Initialize()
        {
            mState.Add(new PlayerIdleState(this, PlayerMovement));
            mState.Add(new PlayerRunState(this, PlayerMovement));
            mState.Add(new PlayerTokezState(this, PlayerMovement));
            mState.Add(new PlayerTaziState(this, PlayerMovement));
            mState.Add(new PlayerRainBowState(this, PlayerMovement));
            mState.Add(new PlayerBacakArasiState(this, PlayerMovement));
            mState.Add(new PlayerTopYurumeState(this, PlayerMovement));
            mState.Add(new PlayerTrickedState(this, PlayerMovement));
            mState.Add(new PlayerGeriSutState(this, PlayerMovement));
            mState.Add(new PlayerKaldirKafaState(this, PlayerMovement));
            mState.Add(new PlayerRainBowSutState(this, PlayerMovement));
            mState.Add(new PlayerSimsekSutState(this, PlayerMovement));
            mState.Add(new PlayerOrtaState(this, PlayerMovement));
            mState.Add(new PlayerGeneralState(this,PlayerMovement));

            // Idle is entered at construction, so its trigger fires before any ChangeState.
            mCurrentState = mState[(int)PlayerState.Idle];
            mCurrentState.Enter(); // default state initialize
            // The general state must stay the last item added.
            mGeneralState = mState[mState.Count - 1];
        }

        private void InitializeEvents()
        {

        }

        #endregion

        #region interface logic

        public void Enter()
        {
            mCurrentState.Enter();

        }
        public void Execute()
        {
            mCurrentState.Execute();
            mGeneralState.Execute();
     
        }
        public void Exit()
        {
            mCurrentState.Exit();
        }
        public void OnEvent()
        {
            mCurrentState.OnEvent();
        }
        #endregion

        #region logic
        public void ChangeState(PlayerState playerState, bool force = false)
        {
            var newState = mState[(int)playerState];

            // Changing to the current state does nothing unless force is true. With force, the
            // same state is exited, re-entered and recorded as previous.
            if (newState != mCurrentState || force)
            {
                mCurrentState.Exit();
                mPreviousState = mCurrentState;
                mCurrentState = newState;
                mCurrentState.Enter();
            }

        }

        public bool IsRunState()
        {
            bool isRun = false;
            var state = mState[(int)PlayerState.Run];
            if (state == mCurrentState)
            {
                isRun = true;
            }
            return isRun;
        }
        public void BackToPreviousState()
        {
            // mPreviousState is not updated here, so a second call finds both equal and does
            // nothing.
            if (mCurrentState != mPreviousState)
            {
                mCurrentState.Exit();
                mCurrentState = mPreviousState;
                mCurrentState.Enter();
            }
        }

        public float GetAnimationLength(string animName)
        {
            // Matches by substring on clip names and takes the first hit in controller order. A
            // matching clip must exist, since length is read straight from the result.
            AnimationClip animationClip = PlayerMovement.PlayerAnimator.runtimeAnimatorController.animationClips.FirstOrDefault(s => s.name.Contains(animName));
            return animationClip.length;
        }
        #endregion
    }
}
