// Stand-in for Unity's UnityEngine.Animator: keeps its parameters and triggers, and plays the states a
// scene registers with AddState (the part of an animator controller the game's flow relies on):
// SetTrigger of a registered state's name enters it on the next frame tick, calling
// OnStateEnter of its behaviours, OnStateUpdate on each later frame, and OnStateExit once the state's
// length has passed in scaled time (animator speed is not applied). Then the animator is in no state.
// Entering a state while another plays exits the old one first. While the animator is disabled or its
// object inactive, it waits. Nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private class State
        {
            public string Name;
            public float Length;
            public StateMachineBehaviour[] Behaviours;
        }

        private readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
        private readonly Dictionary<string, State> mStates = new Dictionary<string, State>();
        private State mCurrent;
        private float mTimeInState;
        private State mPending;
        private bool mListening;

        public Animator()
        {
            speed = 1f;
        }

        public float speed { get; set; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        #region States (host API)

        /// <summary>
        /// Registers a state (host/scene API, not Unity's): SetTrigger(name) enters it, its
        /// behaviours get OnStateEnter/OnStateUpdate/OnStateExit, and it exits after length seconds.
        /// Registering a name again replaces the earlier state.
        /// </summary>
        public void AddState(string name, float length, params StateMachineBehaviour[] behaviours)
        {
            mStates[name] = new State { Name = name, Length = length, Behaviours = behaviours ?? new StateMachineBehaviour[0] };
        }

        /// <summary>Name of the registered state being played, or null (host/test API, not Unity's).</summary>
        public string CurrentStateName
        {
            get { return mCurrent != null ? mCurrent.Name : null; }
        }

        /// <summary>A clone made by Instantiate gets the registered states, each behaviour copied once (as Unity gives every animator its own).</summary>
        internal override void OnInstantiated(Component original)
        {
            Dictionary<StateMachineBehaviour, StateMachineBehaviour> copies = new Dictionary<StateMachineBehaviour, StateMachineBehaviour>();
            foreach (State state in ((Animator)original).mStates.Values)
            {
                StateMachineBehaviour[] behaviours = new StateMachineBehaviour[state.Behaviours.Length];
                for (int i = 0; i < behaviours.Length; i++)
                {
                    StateMachineBehaviour source = state.Behaviours[i];
                    StateMachineBehaviour copy;
                    if (!copies.TryGetValue(source, out copy))
                    {
                        copy = (StateMachineBehaviour)source.CloneAsset();
                        copies[source] = copy;
                    }
                    behaviours[i] = copy;
                }
                mStates[state.Name] = new State { Name = state.Name, Length = state.Length, Behaviours = behaviours };
            }
        }

        #endregion

        #region Parameters

        /// <summary>Sets the trigger; when a state of that name is registered it is entered (consuming the trigger).</summary>
        public void SetTrigger(string name)
        {
            mBools[name] = true;
            State state;
            if (mStates.TryGetValue(name, out state))
            {
                Enter(state);
            }
        }

        public void ResetTrigger(string name)
        {
            mBools[name] = false;
            if (mPending != null && mPending.Name == name)
            {
                mPending = null;
            }
        }

        public void SetBool(string name, bool value)
        {
            mBools[name] = value;
        }

        /// <summary>Value of a bool parameter, or whether a trigger is set.</summary>
        public bool GetBool(string name)
        {
            bool value;
            return mBools.TryGetValue(name, out value) && value;
        }

        public void SetFloat(string name, float value)
        {
            mFloats[name] = value;
        }

        #endregion

        #region Playing

        private AnimatorStateInfo Info(State state)
        {
            return new AnimatorStateInfo(state.Length);
        }

        private void Enter(State state)
        {
            mPending = state;
            Listen(true);
        }

        private void Listen(bool on)
        {
            EngineHost.Listen(ref mListening, on, OnFrameTick);
        }

        /// <summary>Once per frame: enters a pending state, otherwise advances the current one.</summary>
        private void OnFrameTick(float scaledDelta)
        {
            if (this == null)
            {
                Listen(false);
                return;
            }
            if (!isActiveAndEnabled)
            {
                return;
            }
            if (mPending != null)
            {
                State next = mPending;
                mBools[next.Name] = false;
                mPending = null;
                if (mCurrent != null)
                {
                    ExitCurrent();
                }
                if (mPending == null)
                {
                    mCurrent = next;
                    mTimeInState = 0f;
                    AnimatorStateInfo info = Info(next);
                    foreach (StateMachineBehaviour behaviour in next.Behaviours)
                    {
                        behaviour.OnStateEnter(this, info, 0);
                    }
                }
            }
            else if (mCurrent != null)
            {
                mTimeInState += scaledDelta;
                if (mTimeInState >= mCurrent.Length)
                {
                    ExitCurrent();
                }
                else
                {
                    AnimatorStateInfo info = Info(mCurrent);
                    foreach (StateMachineBehaviour behaviour in mCurrent.Behaviours)
                    {
                        behaviour.OnStateUpdate(this, info, 0);
                    }
                }
            }
            if (mCurrent == null && mPending == null)
            {
                Listen(false);
            }
        }

        /// <summary>Leaves the current state before calling OnStateExit, so a behaviour may enter another.</summary>
        private void ExitCurrent()
        {
            State state = mCurrent;
            AnimatorStateInfo info = Info(state);
            mCurrent = null;
            foreach (StateMachineBehaviour behaviour in state.Behaviours)
            {
                behaviour.OnStateExit(this, info, 0);
            }
        }

        #endregion
    }
}
