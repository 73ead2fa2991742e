/*
 * Spawns rival runners ahead of the player, reuses them, and places a boss runner when flagged.
 * Initialize reads the character level to set the spawn stride, the interval of the repeating
 * QueueEnemy call, and how many rivals stay in Enemies. InitEnemySpawn then lays the kept rivals
 * out on the collected spawn points. After that, QueueEnemy takes one rival per tick from
 * QueueEnemies, and Substitution re-places one rival that is not inStadium; both put it past the
 * last rival, on a z clamped inside BorderLimit. Both share isLastPoint, which halts them until
 * RePositionAll clears it, and IsReadyBoss, which whichever runs next consumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Enemy
{
    public class RunGoalEnemy : EnemySpawn
    {
        /// <summary>
        /// Filled from the children of the player's EnemySpawnTransform in Initialize; slots past
        /// the child count stay null, and RePositionAll treats a null slot as the end of the list.
        /// </summary>
        public Transform[] SpawnPoint { get; set; }
        /// <summary>
        /// Positioned and started with InitBoss by QueueEnemy or Substitution once IsReadyBoss is
        /// set.
        /// </summary>
        public EnemyMovement BossPlayer;

        /// <summary>
        /// Set by BossReady and cleared by the first QueueEnemy or Substitution call that places
        /// BossPlayer.
        /// </summary>
        public bool IsReadyBoss { get; set; }

        /// <summary>
        /// Stride through SpawnPoint in InitEnemySpawn: with 2, rival i takes point i*2, so rivals
        /// use every other point.
        /// </summary>
        int DifficultySpawnValue = 1;

        public RunGoalEnemy()
        {
        }

        public override void Initialize(CharacterManager characterManager, EnemySpawn enemySpawn = null)
        {
            // Passes this spawner to the base, not the enemySpawn argument.
            base.Initialize(characterManager, this);

            SpawnPoint = new Transform[33];

            // Copies each child in order, so SpawnPoint[i] is child i.
            for (int i = 0; i < CharacterManager.PlayerMovement.EnemySpawnTransform.transform.childCount; i++)
            {
                SpawnPoint[i] = CharacterManager.PlayerMovement.EnemySpawnTransform.transform.GetChild(i);
            }

            PlayerMovement.OnCollisionEnemy += CollisionEnemy;

            int currentLevel = WebConnection.Instance.GetCharacterLevel();
            // Example: level 4 gives 0.5 - 0.14 = 0.36 seconds between QueueEnemy calls, and level
            // 10 gives 0.15.
            float spawnSpeed = .5f - (currentLevel * .035f);

            // Levels above 10 use a fixed 0.15-second interval and keep stride 1; levels 10 and
            // below keep the formula's interval and use stride 2.
            if (currentLevel > 10)
                spawnSpeed = .15f;
            else
                DifficultySpawnValue = 2;

            InvokeRepeating(nameof(QueueEnemy), 2, spawnSpeed);

            // Example: level 3 gives 5.5, which the casts below truncate to 5, so only the first 5
            // rivals are kept.
            var maxEnemy = 4 + (currentLevel * .5f);
            if (maxEnemy < Enemies.Count)
            {
                // Trims the list to the first maxEnemy rivals.
                Enemies.RemoveRange((int) maxEnemy, Enemies.Count - (int) maxEnemy);
            }
        }

        /// <summary>
        /// Handler for the player's OnCollisionEnemy event; once the queue is empty, QueueEnemy
        /// places nothing until it is refilled.
        /// </summary>
        private void CollisionEnemy()
        {
            QueueEnemies.Clear();
        }

        /// <summary>
        /// Needs SpawnPoint[i * DifficultySpawnValue] filled for every rival. Example: with stride
        /// 2, rivals 0, 1 and 2 take points 0, 2 and 4, each shifted by the player target's x and
        /// z.
        /// </summary>
        public override void InitEnemySpawn()
        {
            Debug.Log("RunGoalEnemy.InitEnemySpawn");
            for (int i = 0; i < Enemies.Count; i += 1)
            {
                var enemy = Enemies[i];
                var spawnTransform = SpawnPoint[i * DifficultySpawnValue];
                enemy.transform.position = spawnTransform.position + new Vector3(PlayerTarget.position.x, 0, PlayerTarget.position.z);
                enemy.Init(this);
            }
        }

        void OnDestroy()
        {
            Enemies.Clear();
        }

        /// <summary>
        /// Runs on the InvokeRepeating timer and places at most one queued rival per call.
        /// </summary>
        public void QueueEnemy()
        {
            if (QueueEnemies.Count > 0)
            {
                var enemyMovement = QueueEnemies.First();
                // Once isLastPoint is set, every later call returns here until RePositionAll
                // clears it.
                if (isLastPoint)
                {
                    return;
                }

                // Computed after the check above, so the call that sets it still goes on. Example:
                // with LastEnemyXPosition 100, a last rival at x 110 or more sets it.
                isLastPoint = (LastEnemyPosition.position.x - 10) >= (CharacterManager.IngameManager.EnemySpawn.LastEnemyXPosition);
                
                if (StopSubstitution)
                {
                    return;
                }

                // A pending boss takes this tick instead of a rival: it goes 3 units past the last
                // rival, on the player's z, and the rival stays queued.
                if (IsReadyBoss)
                {
                    IsReadyBoss = false;
                    var positionBossX = LastEnemyPosition.position.x + 3;
                    BossPlayer.transform.position = new Vector3(positionBossX, 0, PlayerTarget.position.z);
                    BossPlayer.InitBoss(this);

                    return;
                }
                var positionX = LastEnemyPosition.position.x;
                LastPositionX(ref positionX);
                var positionZ = GetPositionZ();
                // Example: BorderLimit 10, player z 8 and offset 4 give 12, so z is reset to 10 on
                // the player's side and pulled inward by a random 0 to 5, ending between 5 and 10.
                var randomPositionZ = positionZ + PlayerTarget.position.z;

                if (randomPositionZ > CharacterManager.IngameManager.CurrentGameMode.BorderLimit || randomPositionZ < -CharacterManager.IngameManager.CurrentGameMode.BorderLimit)
                {
                    int direction = PlayerTarget.position.z > 0 ? 1 : -1;
                    randomPositionZ = CharacterManager.IngameManager.CurrentGameMode.BorderLimit * direction;
                    randomPositionZ -= Random.Range(0, 5f) * direction;
                }

                // When spawning is off, the rival stays first in the queue and is tried again on
                // the next tick.
                if (mEnemySpawnAvaiable)
                {
                    enemyMovement.transform.position = new Vector3(positionX, 0, randomPositionZ);

                    enemyMovement.Init(this);
                    QueueEnemies.Remove(enemyMovement);
                }
            }
        }

        /// <summary>
        /// Re-places the first rival in Enemies that is not inStadium, then returns; it uses a
        /// wider margin (15) than QueueEnemy before setting isLastPoint.
        /// </summary>
        public override void Substitution()
        {
            if (isLastPoint)
            {
                return;
            }

            isLastPoint = (LastEnemyPosition.position.x - 15) >= (CharacterManager.IngameManager.EnemySpawn.LastEnemyXPosition);
            
            foreach (var enemy in Enemies)
            {
                if (StopSubstitution)
                {
                    return;
                }

                // This check sits inside the loop, so an empty Enemies list never places the boss
                // here; when it runs, the boss goes 4 units past the last rival.
                if (IsReadyBoss)
                {
                    IsReadyBoss = false;
                    var positionBossX = LastEnemyPosition.position.x + 4;
                    BossPlayer.transform.position = new Vector3(positionBossX, 0, PlayerTarget.position.z);
                    BossPlayer.InitBoss(this);

                    return;
                }

                if (!enemy.inStadium)
                {
                    var positionX = LastEnemyPosition.position.x;
                    LastPositionX(ref positionX);
                    var positionZ = GetPositionZ();
                    var randomPositionZ = positionZ + PlayerTarget.position.z;

                    if (positionZ + PlayerTarget.position.z > CharacterManager.IngameManager.CurrentGameMode.BorderLimit || positionZ + PlayerTarget.position.z < -CharacterManager.IngameManager.CurrentGameMode.BorderLimit)
                    {
                        int direction = PlayerTarget.position.z > 0 ? 1 : -1;
                        randomPositionZ = CharacterManager.IngameManager.CurrentGameMode.BorderLimit * direction;
                        randomPositionZ -= Random.Range(0, 5f) * direction;
                    }

                    // With mEnemySpawnAvaiable false, no rival is placed and the loop runs to its
                    // end.
                    if (mEnemySpawnAvaiable)
                    {
                        // NearlyEnemySpawn puts the rival 20 units ahead of the player instead of
                        // after the last rival.
                        if (NearlyEnemySpawn)
                        {
                            enemy.transform.position = new Vector3(PlayerMovement.transform.position.x + 20, 0, randomPositionZ);
                        }
                        else
                        {
                            enemy.transform.position = new Vector3(positionX, 0, randomPositionZ);
                        }

                        enemy.Init(this);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Result is at least player x + 23. Example: player x 50 and last rival x 60 give 70 + 3 =
        /// 73; a last rival at x 80 gives 83.
        /// </summary>
        void LastPositionX(ref float positionX)
        {
            if (positionX > PlayerMovement.transform.position.x + 20)
            {
            }
            else
            {
                positionX = PlayerMovement.transform.position.x + 20;
            }

            positionX += 3;
        }

        public override void BossReady()
        {
            IsReadyBoss = true;
        }

        /// <summary>
        /// Walks Enemies and SpawnPoint with separate indexes and gives each rival that is not hit
        /// the next spawn point inside BorderLimit; clearing isLastPoint lets QueueEnemy and
        /// Substitution place rivals again.
        /// </summary>
        public override void RePositionAll()
        {
            Logger.Log("RePositionAll", LogLevel.Editor);
            isLastPoint = false;
            int spawnPointIndex = 0;
            for (int i = 0; i < Enemies.Count; i += 1)
            {
                var enemy = Enemies[i];
                // Hit rivals keep their place and use up no spawn point.
                if (enemy.isHitted)
                {
                    continue;
                }

                Transform spawnPoint;
                while (true)
                {
                    // Running out of filled points ends the method, leaving later rivals where
                    // they are.
                    if (spawnPointIndex >= SpawnPoint.Length || SpawnPoint[spawnPointIndex] == null)
                    {
                        return;
                    }

                    spawnPoint = SpawnPoint[spawnPointIndex];

                    // A point past the last spawn x sets the rival to Dead, and the rest of the
                    // rivals are left where they are.
                    if (spawnPoint.position.x > CurrentEnemySpawn.LastEnemyXPosition)
                    {
                        Logger.Log("RePositionAll.Sahanın arkasındayuz. Return", LogLevel.Editor);
                        enemy.EnemyStateMachine.ChangeState(EnemyState.Dead);
                        return;
                    }

                    // Points with |z| above BorderLimit are skipped for every rival.
                    if (Mathf.Abs(spawnPoint.position.z) <= CharacterManager.IngameManager.CurrentGameMode.BorderLimit)
                    {
                        break;
                    }

                    spawnPointIndex++;
                }

                enemy.transform.position = spawnPoint.position;
                enemy.EnemyStateMachine.ChangeState(EnemyState.Run);
                // RunAllEnemies later sets Running back to true for every rival.
                enemy.Running = false;
                spawnPointIndex++;

                // Only the last rival in the list can move LastEnemyPosition, and only when it
                // ends at positive x beyond the current last position.
                if (i == Enemies.Count - 1)
                {
                    if (enemy.transform.position.x > 0)
                    {
                        if (enemy.transform.position.x > enemy.EnemySpawn.LastEnemyPosition.position.x)
                        {
                            enemy.EnemySpawn.LastEnemyPosition = enemy.transform;
                        }
                    }
                }
            }
        }

        public override void RunAllEnemies()
        {
            Debug.Log("Run All Enemies");
            for (int i = 0; i < Enemies.Count; i += 1)
            {
                var enemy = Enemies[i];
                enemy.Running = true;
            }
        }

        public override void StopAllEnemies()
        {
            Debug.Log("Stop All Enemies");
            for (int i = 0; i < Enemies.Count; i += 1)
            {
                var enemy = Enemies[i];
                enemy.Running = false;
            }
        }

        public override void SetSpeedAfterBorn()
        {
        }

        /// <summary>
        /// Removes the OnCollisionEnemy handler added in Initialize.
        /// </summary>
        public void OnDisable()
        {
            if (PlayerMovement != null)
            {
                PlayerMovement.OnCollisionEnemy -= CollisionEnemy;
            }
        }
        
        /// <summary>
        /// After the base handling, also puts BossPlayer in its passive state.
        /// </summary>
        public override void PassiveBoss()
        {
            base.PassiveBoss();
            BossPlayer.Passive();
        }
    }
}
