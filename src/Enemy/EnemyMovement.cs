/*
 * Drives one enemy character: caches its Animator and CharacterController, owns its
 * EnemyStateMachine and steps it every physics tick, and exposes speed, animation and reward
 * helpers that the states call. Init or InitBoss must run before FixedUpdate does anything, since
 * the machine is only built there. Speed is the value GeneralState uses to move the enemy while
 * attacking, and every speed setter also recomputes the run animation multiplier from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Enemy
{
    public class EnemyMovement : FootballBehaviour
    {
        internal CharacterController CharacterController;
        internal Animator Anim;
        internal Transform Target;
        internal EnemySpawn EnemySpawn;
        internal EnemyStateMachine EnemyStateMachine;
        public bool Running;
        public bool inStadium;
        internal bool AttackisOn;
        public bool isHitted;
        public bool isBoss;
        public float Speed;
        public float RunAnimationSpeed;
        public float moveSpeed;
        public float runSpeed;
        public float Gravity = 20.0f;
        public float FirstPlayerPositionZ;
        internal Vector3 moveDirection = Vector3.zero;
        public string ANIMATOR_TOKEZ_ONE = "Tokez1";
        public string ANIMATOR_TOKEZ_TWO = "Tokez2";

        /// <summary>
        /// The first call caches components and builds a machine that starts in BossRun. Later
        /// calls keep the first EnemySpawn and just switch back to BossRun. Both paths pick a new
        /// Target from the player's current z.
        /// </summary>
        public void InitBoss(EnemySpawn enemySpawn)
        {
            if (EnemyStateMachine == null)
            {
                // EnemySpawn has to be assigned before the machine is built, because the
                // EnemyStateMachine constructor reads the game type through it.
                EnemySpawn = enemySpawn;
                Anim = this.GetComponent<Animator>();
                CharacterController = this.GetComponent<CharacterController>();
                EnemyStateMachine = new EnemyStateMachine(this, true);
            }
            else
            {
                EnemyStateMachine.ChangeState(EnemyState.BossRun);
            }
            Target = EnemySpawn.PlayerMovement.GetTarget(transform.position.z);
        }
        /// <summary>
        /// The first call builds the machine, whose constructor enters the start state for the game
        /// type. Later calls ignore the argument, keep the first EnemySpawn, and reset to Idle or
        /// TimeAttackIdle. Any other game type leaves the state as it is.
        /// </summary>
        public void Init(EnemySpawn enemySpawn)
        {
            if (EnemyStateMachine == null)
            {
                EnemySpawn = enemySpawn;
                Anim = this.GetComponent<Animator>();
                CharacterController = this.GetComponent<CharacterController>();
                EnemyStateMachine = new EnemyStateMachine(this);
            }
            else
            {
                if (EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.MainGame || EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.RunToGoal || EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.CupMode)
                {
                    EnemyStateMachine.ChangeState(EnemyState.Idle);
                }
                else if (EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.TimeAttack)
                {
                    EnemyStateMachine.ChangeState(EnemyState.TimeAttackIdle);
                }
            }
            Target = EnemySpawn.PlayerMovement.GetTarget(transform.position.z);
        }
        /// <summary>
        /// Execute runs the current state and then the shared GeneralState, so movement and the
        /// despawn checks happen once per physics step.
        /// </summary>
        private void FixedUpdate()
        {
            if (EnemyStateMachine != null)
            {
                EnemyStateMachine.Execute();
            }
        }
        /// <summary>
        /// Parks the enemy far outside the play area and clears Running, so GeneralState stops
        /// moving it.
        /// </summary>
        public void Passive()
        {
            Running = false;
            inStadium = false;
            transform.position = new Vector3(-500, -500, -500);
        }
        /// <summary>
        /// Outside TimeAttack the speed is jittered so enemies don't run in lockstep. For example,
        /// runSpeed 5 gives a value between 4.85 and 5.15.
        /// </summary>
        public void SetRunSpeed()
        {
            float enemySpeed;
            if (EnemySpawn.CharacterManager.IngameManager.CurrentGameType == GameType.TimeAttack)
                enemySpeed = runSpeed;
            else
                enemySpeed = UnityEngine.Random.Range(runSpeed - 0.15f, runSpeed + 0.15f);

            SetSpeedTo(enemySpeed);
        }
        public void IncreaseSpeed(float val)
        {
            Speed += val;
            SetAnimationSpeed();
        }
        public void DecreaseSpeed(float val)
        {
            Speed -= val;
            SetAnimationSpeed();
        }
        public void SetSpeedTo(float val = 1.0f)
        {
            Speed = val;
            SetAnimationSpeed();
        }
        public void SetAnimationDefaultSpeed()
        {
            Anim.speed = 1;
        }
        /// <summary>
        /// Scales the run animation to Speed relative to runSpeed, plus up to ±0.1 noise. For
        /// example, Speed 6 and runSpeed 5 give 1.44 ±0.1.
        /// </summary>
        public void SetAnimationSpeed()
        {
            float rnd = UnityEngine.Random.Range(-0.1f, 0.1f);
            RunAnimationSpeed = (Speed * 1.2f / runSpeed) + rnd;
            Anim.SetFloat("RunSpeedMultiplier", RunAnimationSpeed);
        }

        public void SetAnimatonAfterCollisionWithPlayer()
        {
            StartCoroutine(SlowlyAnimatonAfterCollision());
        }

        /// <summary>
        /// Lowers Anim.speed to zero in equal steps over 50 frames. Starting from 1, it drops by
        /// 0.02 per frame, and the clamp keeps it from going below 0.
        /// </summary>
        IEnumerator SlowlyAnimatonAfterCollision()
        {
            float frameCount = 50;
            float speedStep = Anim.speed / frameCount;
            for (int i = 0; i < frameCount; i++)
            {
                yield return new WaitForEndOfFrame();
                Anim.speed -= speedStep;
                if (Anim.speed < 0)
                    Anim.speed = 0;
            }
        }

        public void SetMoveSpeed()
        {
            SetSpeedTo(moveSpeed);
        }
        public void Dribble()
        {

            EnemySpawn.PlayerMovement.CharacterManager.IncreaseDribbleCount();
        }
        /// <summary>
        /// Grants a quarter of the starting effort, truncated. StartedEffort 10 gives 2.
        /// </summary>
        public void BossTreasure()
        {
            EffortController effortController = EnemySpawn.CharacterManager.IngameManager.IngameUIManager.EfforController;
            effortController.PickupEffort((int)(effortController.StartedEffort / 4));
        }
    }
}
