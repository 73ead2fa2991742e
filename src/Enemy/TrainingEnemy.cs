/*
 * Spawner for a training run: it collects spawn points and places rivals one at a time through
 * Substitution, places a boss once BossReady flags it, and places a single rival through
 * TutorialSpawnEnemy. InitEnemySpawn, QueueEnemy and RePositionAll have empty bodies, so once
 * Substitution sets isLastPoint, nothing in this class clears it.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Enemy
{
    public class TrainingEnemy : EnemySpawn
    {
        /// <summary>
        /// Up to 33 slots, filled from the children of the player's EnemySpawnTransform; the rest
        /// stay null.
        /// </summary>
        public Transform[] SpawnPoint { get; set; }
        public EnemyMovement BossPlayer;

        public bool IsReadyBoss { get; set; }

        public TrainingEnemy()
        {
        }

        public override void Initialize(CharacterManager characterManager, EnemySpawn enemySpawn = null)
        {
            base.Initialize(characterManager, this);

            SpawnPoint = new Transform[33];

            for (int i = 0; i < CharacterManager.PlayerMovement.EnemySpawnTransform.transform.childCount; i++)
            {
                SpawnPoint[i] = CharacterManager.PlayerMovement.EnemySpawnTransform.transform.GetChild(i);
            }

            InvokeRepeating(nameof(QueueEnemy), 2, .15f);
            PlayerMovement.OnCollisionEnemy += CollisionEnemy;
        }

        /// <summary>
        /// Drops every queued rival when the player reports a collision.
        /// </summary>
        private void CollisionEnemy()
        {
            QueueEnemies.Clear();
        }

        public override void InitEnemySpawn()
        {
        }

        void OnDestroy()
        {
            Enemies.Clear();
        }

        public void QueueEnemy()
        {
        }

        /// <summary>
        /// Re-places the first rival that is not inStadium and returns; with spawning off, the loop
        /// ends without placing any.
        /// </summary>
        public override void Substitution()
        {
            if (isLastPoint)
            {
                return;
            }

            // Example: LastEnemyXPosition 100 and a last rival at x 115 or more set it, and every
            // later call returns at the top.
            isLastPoint = (LastEnemyPosition.position.x - 15) >= (CharacterManager.IngameManager.EnemySpawn.LastEnemyXPosition);
            
            foreach (var enemy in Enemies)
            {
                if (StopSubstitution)
                {
                    return;
                }

                // A pending boss takes this call instead of a rival: it goes 4 units past the last
                // rival, on the player's z.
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

                    // Example: BorderLimit 10, player z -9 and offset -3 give -12, so z becomes
                    // -10 and moves inward by up to 5, landing between -10 and -5.
                    if (positionZ + PlayerTarget.position.z > CharacterManager.IngameManager.CurrentGameMode.BorderLimit || positionZ + PlayerTarget.position.z < -CharacterManager.IngameManager.CurrentGameMode.BorderLimit)
                    {
                        int direction = PlayerTarget.position.z > 0 ? 1 : -1;
                        randomPositionZ = CharacterManager.IngameManager.CurrentGameMode.BorderLimit * direction;
                        randomPositionZ -= Random.Range(0, 5f) * direction;
                    }

                    if (mEnemySpawnAvaiable)
                    {
                        // NearlyEnemySpawn puts the rival 20 units ahead of the player, without
                        // the spacing from LastPositionX.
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
        /// Keeps positionX at least 20 ahead of the player, then adds 3. Example: player x 30 and
        /// last rival x 40 give 50 + 3 = 53.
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

        public override void RePositionAll()
        {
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
        /// Places the first rival 10 units ahead of the player target at its z, starts it with
        /// Init, then switches it straight to FaceAttack; needs at least one rival in Enemies.
        /// </summary>
        public void TutorialSpawnEnemy()
        {
            var enemy = Enemies[0];
            enemy.transform.position = new Vector3(PlayerTarget.position.x + 10, 0, PlayerTarget.position.z);
            enemy.Init(this);
            enemy.EnemyStateMachine.ChangeState(EnemyState.FaceAttack);
        }
    }
}
