/*
 * Base spawner that owns the enemy pool and the shared spawn state that the enemy states read
 * (PlayerTarget, CanMovement, LastEnemyPosition). Concrete subclasses implement InitEnemySpawn.
 * Initialize wires the player references and game events, and OnDisable removes those handlers.
 * The base forwards InitializeEnemy, RePositionAll and Substitution to the spawner given in
 * Initialize. A repeating check culls enemies when too many gather on one side of the player, and
 * GetPositionZ hands out spawn z offsets drawn without repeats from five lanes.
 */
using Player;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Enemy
{
    public abstract class EnemySpawn : MonoBehaviour
    {
        public Transform LastEnemyPosition { get; set; }
        public bool StopSubstitution { get; set; }
        public bool NearlyEnemySpawn { get; set; }

        internal EnemySpawn CurrentEnemySpawn;
        internal PlayerMovement PlayerMovement;
        internal CharacterManager CharacterManager;
        internal EnemyMovement HittedEnemy;
        internal Transform PlayerTarget;
        internal bool CanMovement;
        internal bool isLastPoint;

        private bool mSpawnEnemy;
        private float mStadiumLenght;

        public List<EnemyMovement> Enemies = new List<EnemyMovement>();
        public float LastEnemyXPosition = 121;

        protected bool mEnemySpawnAvaiable = true;
        private int middleIndexCount;

        private List<float> transientPositionZMiddle = new List<float>();
        private List<float> transientPositionZLeft = new List<float>();
        private List<float> transientPositionZRight = new List<float>();
        private List<int> pickedIndex = new List<int>() { 0, 1, 2, 3, 4 };

        private List<int> transientIndex = new List<int>();
        private int middleIndex = -1;
        private int repeatIndex = 5;

        public void EnemyPositionState()
        {
            InvokeRepeating("CheckEnemiesState", 0.3f, 0.3f);
        }
        /// <summary>
        /// Splits the in-stadium enemies by whether their z is at or past the player's z. When
        /// either side reaches 8, two of them are sent to Dead, and the left side is checked first.
        /// </summary>
        private void CheckEnemiesState()
        {
            LeftSide.Clear();
            RightSide.Clear();
            foreach (var item in Enemies)
            {
                if (item.inStadium)
                {
                    if (item.transform.position.z >= CharacterManager.PlayerMovement.transform.position.z)
                    {
                        LeftSide.Add(item);
                    }
                    else
                    {
                        RightSide.Add(item);
                    }
                }
            }

            if (LeftSide.Count >= 8)
            {
                // Picks the two left-side enemies with the largest x.
                var deadEnemies = LeftSide.OrderByDescending(i => i.transform.position.x).Take(2).ToList();
                Debug.Log("Left count : " + deadEnemies.Count());
                foreach (var item in deadEnemies)
                {
                    Debug.Log("Alex : " + item.transform.position);
                }
                StartCoroutine(DeadStateForEnemy(deadEnemies));
            }
            else if (RightSide.Count >= 8)
            {
                var deadEnemies = RightSide.OrderByDescending(i => i.transform.position.x > PlayerMovement.transform.position.x + 20).Take(2).ToList();
                Debug.Log("Right count : " + deadEnemies.Count());
                foreach (var item in deadEnemies)
                {
                    Debug.Log("Alex : " + item.transform.position);
                }
                StartCoroutine(DeadStateForEnemy(deadEnemies));
            }
        }

        public List<EnemyMovement> QueueEnemies = new List<EnemyMovement>();
        public List<EnemyMovement> LeftSide = new List<EnemyMovement>();
        public List<EnemyMovement> RightSide = new List<EnemyMovement>();

        /// <summary>
        /// Kills the given enemies 0.1 s apart. NearlyEnemySpawn stays true until the last one has
        /// been switched.
        /// </summary>
        public IEnumerator DeadStateForEnemy(List<EnemyMovement> enemies)
        {
            foreach (var item in enemies)
            {
                NearlyEnemySpawn = true;
                Debug.Log("item.transform.position : " + item.transform.position);
                item.EnemyStateMachine.ChangeState(EnemyState.Dead);
                yield return new WaitForSeconds(0.1f);
            }
            NearlyEnemySpawn = false;
        }

        /// <summary>
        /// Enemies must hold at least one enemy, because its first entry seeds LastEnemyPosition.
        /// The events subscribed here are removed in OnDisable.
        /// </summary>
        public virtual void Initialize(CharacterManager characterManager, EnemySpawn enemySpawn = null)
        {
            LastEnemyPosition = Enemies[0].transform;
            StopSubstitution = false;
            CharacterManager = characterManager;
            CurrentEnemySpawn = enemySpawn;
            PlayerTarget = characterManager.PlayerMovement.transform;
            PlayerMovement = PlayerTarget.GetComponent<PlayerMovement>();
            PlayGame.OnPlayerMovement += StartTime;
            IngameManager.OnStartGame += InitializeEnemy;
            mSpawnEnemy = false;

            mStadiumLenght = CharacterManager.IngameManager.Stadium;

            // The integer arguments select the int overload of Rnd, whose upper bound is
            // exclusive. For example, Rnd(-25, -15) yields -25 to -16, while Rnd(1f, 5f) yields a
            // float from 1 to 5.
            transientPositionZMiddle = new List<float>() { Rnd(-25, -15), Rnd(-15, -5), Rnd(-5, 5), Rnd(5, 15), Rnd(15, 25) };
            transientPositionZLeft = new List<float>() { Rnd(-5, 1), Rnd(1f, 5f), Rnd(6, 12), Rnd(12, 16), Rnd(17, 25) };
            transientPositionZRight = new List<float>() { Rnd(-1, 5), Rnd(-5f, -1f), Rnd(-11, -5), Rnd(-17, -11), Rnd(-25, -17) };
        }

        /// <summary>
        /// Called on PlayGame.OnPlayerMovement. Setting CanMovement is what moves idle enemies on
        /// to Move.
        /// </summary>
        public virtual void StartTime()
        {
            mSpawnEnemy = true;
            CanMovement = true;
        }

        public abstract void InitEnemySpawn();
        public virtual void InitializeEnemy()
        {
            CurrentEnemySpawn.InitEnemySpawn();
        }

        public virtual void RePositionAll()
        {
            CurrentEnemySpawn.RePositionAll();
        }

        public virtual void Substitution()
        {
            if (mEnemySpawnAvaiable)
            {
                CurrentEnemySpawn.Substitution();
            }
        }

        /// <summary>
        /// Draws a lane index from 0–4 without replacement. It refills the pool and re-rolls the
        /// three offset tables when the pool is empty or on the call that brings middleIndexCount
        /// to repeatIndex. It returns the offset from the table that matches the player's current
        /// direction, so left and right give z values biased to one side, and middle spreads them
        /// around zero.
        /// </summary>
        public float GetPositionZ()
        {
            middleIndexCount++;
            if (transientIndex.Count <= 0 || middleIndexCount == repeatIndex)
            {
                transientIndex.AddRange(pickedIndex);
                transientPositionZMiddle = new List<float>() { Rnd(-18, -10), Rnd(-10, -2), Rnd(-2, 2), Rnd(2, 10), Rnd(10, 18) };
                transientPositionZLeft = new List<float>() { Rnd(-5, 1), Rnd(-5f, 1), Rnd(1, 9), Rnd(9, 17), Rnd(17, 25) };
                transientPositionZRight = new List<float>() { Rnd(-1, 5), Rnd(-5f, -1f), Rnd(-9, -1), Rnd(-17, -9), Rnd(-25, -17) };
            }
            int rndIndex = UnityEngine.Random.Range(0, transientIndex.Count);
            int index = transientIndex[rndIndex];
            // Removing the drawn index stops the same lane from being returned again until the
            // pool is refilled.
            transientIndex.Remove(transientIndex[rndIndex]);

            PlayerDirection playerDirection = PlayerMovement.GetCharacterDirection();
            switch (playerDirection)
            {
                case PlayerDirection.Left:
                    return transientPositionZLeft[index];
                case PlayerDirection.Right:
                    return transientPositionZRight[index];
                case PlayerDirection.Middle:
                    return transientPositionZMiddle[index];
            }
            return transientPositionZMiddle[index];
        }

        /// <summary>
        /// Stops substitution, parks every enemy, and also parks the boss through the spawner held
        /// by IngameManager.
        /// </summary>
        public void AllPassiveMode()
        {
            mEnemySpawnAvaiable = false;
            CanMovement = true;
            isLastPoint = false;
            foreach (var enemy in Enemies)
            {
                enemy.Passive();
            }
            CharacterManager.IngameManager.EnemySpawn.PassiveBoss();
        }

        public virtual void PassiveBoss()
        {

        }

        /// <summary>
        /// Empties the queue and parks every enemy, then sets spawning up again. CanMovement is
        /// false, so re-spawned idle enemies wait until StartTime runs again.
        /// </summary>
        public virtual void AfterGoal()
        {

            QueueEnemies.Clear();
            mEnemySpawnAvaiable = true;
            CanMovement = false;
            isLastPoint = false;
            foreach (var enemy in Enemies)
            {
                enemy.Passive();
            }
            CurrentEnemySpawn.InitEnemySpawn();
        }
        /// <summary>
        /// Integer Random.Range excludes max, while the float overload below includes it.
        /// </summary>
        internal int Rnd(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }
        internal float Rnd(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }
        public virtual void BossReady()
        {

        }
        private void OnDisable()
        {
            PlayGame.OnPlayerMovement -= StartTime;
            IngameManager.OnStartGame -= InitializeEnemy;
        }

        public virtual void StopAllEnemies()
        {
        }

        public virtual void RunAllEnemies()
        {

        }
        public virtual void TimeAttackSetPositionsAfterTrick()
        {

        }

        public virtual void SetSpeedAfterBorn()
        {

        }
    }
}
