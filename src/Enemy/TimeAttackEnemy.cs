/*
 * Lays out rivals in four fixed z lanes for the time-attack mode and keeps them spaced along x as
 * they are reused. Initialize sets the lanes, a 5-unit spacing and a run speed of 3, and
 * subscribes to the player's OnMoveBack. InitEnemySpawn or TimeAttackSetPositionsAfterTrick place
 * a row ahead of the player, and Substitution then re-places one free rival after
 * LastEnemyPosition. lastLaneIndex and anotherLaneIndex carry the two most recent lanes between
 * these methods. RePositionAll sets CanMovement, which TimeAttackIdleState reads to switch rivals
 * to TimeAttackRun.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Enemy
{
    public class TimeAttackEnemy : EnemySpawn
    {
        /// <summary>
        /// z values of the four lanes; indexes into it come from Extensions.GetRandomValue.
        /// </summary>
        private List<float> LanePosition;

        /// <summary>
        /// Gap along x between a re-placed rival and LastEnemyPosition.
        /// </summary>
        public float DifferentAnotherEnemy { get; set; }

        /// <summary>
        /// Most recent lane and the one before it, passed to GetRandomValue as the non-selected
        /// indexes.
        /// </summary>
        private int? lastLaneIndex;
        private int? anotherLaneIndex;

        public TimeAttackEnemy()
        {

        }

        public override void Initialize(CharacterManager characterManager, EnemySpawn enemySpawn = null)
        {
            base.Initialize(characterManager, this);
            LanePosition = new List<float> { -1.5f, -0.5f, 0.5f, 1.5f };
            DifferentAnotherEnemy = 5f;
            CharacterManager.PlayerMovement.OnMoveBack += SetEnemiesOnPlayerGoesBack;

            foreach(var enemyMovement in Enemies)
            {
                enemyMovement.runSpeed = 3f;
            }
        }

        /// <summary>
        /// Removes the OnMoveBack handler added in Initialize, checking the manager and player
        /// first.
        /// </summary>
        public void OnDestroy()
        {
            if (CharacterManager != null && CharacterManager.PlayerMovement != null)
            {
                CharacterManager.PlayerMovement.OnMoveBack -= SetEnemiesOnPlayerGoesBack;
            }
        }

        /// <summary>
        /// Places the first 10 rivals, so Enemies needs at least 10 entries: x runs 15, 20, up to
        /// 60, and the last placed becomes LastEnemyPosition.
        /// </summary>
        public override void InitEnemySpawn()
        {
            int enemyPositionX = 15;

            for (int i = 0; i < 10; i += 1)
            {
                var enemy = Enemies[i];
                int laneIndex = 0;
                var nonSelectedLaneIndex1 = lastLaneIndex ?? 0;
                var nonSelectedLaneIndex2 = anotherLaneIndex ?? 0;
                laneIndex = Extensions.GetRandomValue(laneIndex, nonSelectedLaneIndex1, nonSelectedLaneIndex2, 0, LanePosition.Count);
                float laneZ = LanePosition[laneIndex];
                // Shifts the lane history, reading a null last lane as 0.
                anotherLaneIndex = lastLaneIndex ?? 0;
                lastLaneIndex = laneIndex;
                var enemyPosition = new Vector3(enemyPositionX, 0, laneZ);
                enemy.transform.position = enemyPosition;
                enemy.Init(this);
                enemyPositionX += 5;
                LastEnemyPosition = enemy.transform;
            }
        }

        /// <summary>
        /// Reads lastLaneIndex.Value and anotherLaneIndex.Value directly, so InitEnemySpawn or
        /// TimeAttackSetPositionsAfterTrick must run first or these throw.
        /// </summary>
        public override void Substitution()
        {
            foreach (var enemy in Enemies)
            {
                if (StopSubstitution)
                {
                    return;
                }

                if (!enemy.inStadium)
                {
                    int laneIndex = 0;

                    laneIndex = Extensions.GetRandomValue(laneIndex, lastLaneIndex.Value, anotherLaneIndex.Value, 0, LanePosition.Count);

                    anotherLaneIndex = lastLaneIndex;
                    lastLaneIndex = laneIndex;
                    float laneZ = LanePosition[laneIndex];

                    // Example: player x 100 and last rival x 120 give 125, raised to 150, so a
                    // reused rival starts no closer than 50 units ahead.
                    var positionX = LastEnemyPosition.position.x + DifferentAnotherEnemy;

                    if (positionX <= PlayerMovement.transform.position.x + 50)
                    {
                        positionX = PlayerMovement.transform.position.x + 50;
                    }

                    var enemyPosition = new Vector3(positionX, 0, laneZ);
                    enemy.transform.position = enemyPosition;
                    // LastEnemyPosition is not updated here; TimeAttackIdleState.Enter sets it.
                    enemy.Init(this);

                    break;
                }
            }
        }

        /// <summary>
        /// Turns spawning off, lets idle rivals start through CanMovement, and moves each standing
        /// rival that is not hit 7 units forward with Running cleared.
        /// </summary>
        public override void RePositionAll()
        {
            float tempBounceSplineValue = 7f;
            mEnemySpawnAvaiable = false;
            CanMovement = true;
            foreach (var enemy in Enemies)
            {
                if (enemy.inStadium && enemy.isHitted == false)
                {
                    enemy.transform.position = new Vector3(enemy.transform.position.x +
                                                           tempBounceSplineValue, enemy.transform.position.y,
                        enemy.transform.position.z);
                    enemy.Running = false;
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

        /// <summary>
        /// Places only as many rivals as there are lanes (4), from the player's x truncated to an
        /// int plus 15. Example: player x 42.7 gives 57, 62, 67 and 72; LastEnemyPosition is left
        /// as it is.
        /// </summary>
        public override void TimeAttackSetPositionsAfterTrick()
        {
            int enemyPositionX = (int)CharacterManager.PlayerMovement.transform.position.x + 15;

            for (int i = 0; i < LanePosition.Count; i += 1)
            {
                var enemy = Enemies[i];
                int laneIndex = 0;
                var nonSelectedLaneIndex1 = lastLaneIndex ?? 0;
                var nonSelectedLaneIndex2 = anotherLaneIndex ?? 0;
                laneIndex = Extensions.GetRandomValue(laneIndex, nonSelectedLaneIndex1, nonSelectedLaneIndex2, 0, LanePosition.Count);
                float laneZ = LanePosition[laneIndex];
                anotherLaneIndex = lastLaneIndex ?? 0;
                lastLaneIndex = laneIndex;
                var enemyPosition = new Vector3(enemyPositionX, 0, laneZ);
                enemy.transform.position = enemyPosition;
                enemy.Init(this);
                enemyPositionX += 5;
            }
        }

        /// <summary>
        /// OnMoveBack handler: moves each standing rival that is not hit back along x by backMetre.
        /// </summary>
        private void SetEnemiesOnPlayerGoesBack(float backMetre)
        {
            foreach (var enemyMovement in Enemies)
            {
                if (enemyMovement.inStadium && !enemyMovement.isHitted)
                {
                    enemyMovement.transform.position = new Vector3(enemyMovement.transform.position.x - backMetre, enemyMovement.transform.position.y, enemyMovement.transform.position.z);
                }
            }
        }
        
        public override void PassiveBoss()
        {
            base.PassiveBoss();
        }
    }
}
