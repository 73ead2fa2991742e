/*
 * Places enemies ahead of the player along x. Initialize collects spawn points from the player's
 * spawn transform and starts a timer that calls QueueEnemy. Each call places the first queued
 * enemy a few units past the last enemy, or at least 20 units ahead of the player, with z kept
 * inside the mode's border. Substitution does the same for the first enemy not in the stadium.
 * Both calls place the boss instead once BossReady has set IsReadyBoss. Both stop placing once the
 * last enemy passes the spawner's last x, until RePositionAll resets that.
 */
using System.Collections.Generic;
using System.Linq;
using Dreamteck.Splines;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Enemy
{
	public class CupModeEnemy : EnemySpawn
	{
	    public Transform[] SpawnPoint { get; set;}
	    public EnemyMovement BossPlayer;

	    public bool IsReadyBoss { get; set; }
	    private float mSpawnDistanceLimitX = 131;
	    public override void Initialize(CharacterManager characterManager, EnemySpawn enemySpawn = null)
        {
            base.Initialize(characterManager, this);
		    // Only 33 points fit, so more child transforms would overflow the loop below. With
		    // fewer children the unused entries stay null, and RePositionAll treats a null entry
		    // as the end of the list.
		    SpawnPoint = new Transform[33];
            var count = CharacterManager.PlayerMovement.EnemySpawnTransform.transform.childCount;
            for (var i = 0; i < count; i++)
            {
                SpawnPoint[i] = CharacterManager.PlayerMovement.EnemySpawnTransform.transform.GetChild(i);
            }

            // The first call comes after 2 seconds, then one every 0.15 seconds.
            InvokeRepeating("QueueEnemy", 2, 0.15f);
			// The subscription is removed in OnDisable. The handler empties the queue, so nothing
			// queued before a collision gets placed.
			PlayerMovement.OnCollisionEnemy+=CollisionEnemy;
	    }
        private void CollisionEnemy()
        {
			QueueEnemies.Clear() ;
        }
		public override void InitEnemySpawn()
		{
			Debug . Log ( "RunGoalEnemy.InitEnemySpawn" ) ;
			// Enemy i takes spawn point i, so Enemies must not outnumber the filled points. Each
			// point is added as an offset to the player's x and z.
			for ( var i = 0; i < Enemies . Count ; i ++ )
             {
				var vEnemy = Enemies [ i ] ;
                var vTransform = SpawnPoint[i];
                vEnemy.transform.position = vTransform.position + new Vector3(PlayerTarget.position.x, 0, PlayerTarget.position.z);
				vEnemy . Init ( this ) ;
			}
		}
		private void OnDestroy()
		{
			Enemies.Clear();
		}
	    public void QueueEnemy()
	    {
		    Debug . Log ( "QueueEnemies : " + QueueEnemies . Count ) ;
		    if ( QueueEnemies . Count > 0 )
            {
				var vEnemy = QueueEnemies . First ( ) ;
			    if (isLastPoint)
                    return;

                // Latches true once the last enemy is 10 or more units past the spawner's last x,
                // for example 210 against 200. The next call then returns at the check above.
                isLastPoint = LastEnemyPosition.position.x - 10 >= CharacterManager.IngameManager.EnemySpawn.LastEnemyXPosition;
			    Debug . Log ( "isLastPoint : " + isLastPoint ) ;
                if (StopSubstitution) return;
			    // A pending boss takes this call's placement: it goes 3 units past the last enemy
			    // at the player's z. The flag is cleared first, so the boss is placed only once.
			    if ( IsReadyBoss )
			    {
					IsReadyBoss = false ;
				    var vX = LastEnemyPosition.position.x + 3;
				    BossPlayer.transform.position = new Vector3(vX, 0,  PlayerTarget.position.z);
				    BossPlayer.InitBoss(this);
				    return;
			    }
			    var vLastPositionX = LastEnemyPosition.position.x;
			    LastPositionX(ref vLastPositionX);

			    var vPositionZ = GetPositionZ();
                var vRnd = vPositionZ + PlayerTarget.position.z;
                // If the player's z plus the offset leaves the border, z is put just inside the
                // border on the player's side. With BorderLimit 10 and player z 4, z ends between
                // 5 and 10.
                if (vRnd > CharacterManager.IngameManager.CurrentGameMode.BorderLimit ||
                    vRnd < -CharacterManager.IngameManager.CurrentGameMode.BorderLimit)
                {
	                int vDir = PlayerTarget . position . z > 0 ? 1 : -1 ;
                    vRnd = CharacterManager.IngameManager.CurrentGameMode.BorderLimit * vDir;
                    vRnd -= Random.Range(0.0f, 5.0f) * vDir;
                }
				
                // If spawning is unavailable, the enemy stays at the head of the queue and the
                // next call retries it.
                if (mEnemySpawnAvaiable)
                {
                    vEnemy.transform.position = new Vector3(vLastPositionX, 0, vRnd);
                    vEnemy.Init(this);
                    QueueEnemies.Remove(vEnemy);
                }

            }
        }
		/// <summary>
		/// Raises x to at least 20 units ahead of the player, then adds 3. With the player at 40, a
		/// last enemy at 50 gives 63 and one at 70 gives 73.
		/// </summary>
		private void LastPositionX(ref float positionX)
		{
			if (positionX <= PlayerMovement.transform.position.x + 20f )
			{
				positionX = PlayerMovement.transform.position.x + 20f;
			}
			positionX = positionX + 3f;
		}

        public override void Substitution()
        {
	        Debug . Log ( "Substitution!!" ) ;
            if (isLastPoint)
                return;
            // The margin here is 15 units. The flag is set before the loop, so the call that
            // latches it can still place an enemy.
            isLastPoint = LastEnemyPosition.position.x - 15 >= CharacterManager.IngameManager.EnemySpawn. LastEnemyXPosition;
            // Places at most one enemy per call, either the boss or the first enemy not in the
            // stadium, and breaks after either.
            foreach (var pEnemyMovement in Enemies)
            {
                if (StopSubstitution) break;
                if (IsReadyBoss)
                {
	                IsReadyBoss = false ;
	                var vX = LastEnemyPosition.position.x + 4;
					BossPlayer.transform.position = new Vector3(vX, 0,  PlayerTarget.position.z);
					BossPlayer.InitBoss(this);
                    break;
                }

                if (pEnemyMovement.inStadium == false)
                {
                    var vLastPositionX = LastEnemyPosition.position.x;
                    LastPositionX(ref vLastPositionX);
                    var vPositionZ = GetPositionZ();
                    var vRnd = vPositionZ + PlayerTarget.position.z;

                    if ((vPositionZ + PlayerTarget.position.z) > CharacterManager.IngameManager.CurrentGameMode.BorderLimit ||
                        (vPositionZ + PlayerTarget.position.z) < -CharacterManager.IngameManager.CurrentGameMode.BorderLimit)
                    {
	                    int vDir = PlayerTarget . position . z > 0 ? 1 : -1 ;
	                    vRnd = CharacterManager.IngameManager.CurrentGameMode.BorderLimit * vDir;
	                    vRnd -= Random.Range(0.0f, 5.0f) * vDir;
                    }
                    if (mEnemySpawnAvaiable)
                    {
	                    // With NearlyEnemySpawn set, the enemy goes exactly 20 units ahead of the
	                    // player instead of past the last enemy.
	                    if ( true == NearlyEnemySpawn )
	                    {
		                    pEnemyMovement . transform . position = new Vector3( PlayerMovement . transform . position . x + 20f , 0, vRnd );
	                    }
	                    else
	                    {
		                    pEnemyMovement . transform . position = new Vector3( vLastPositionX , 0 , vRnd );
	                    }
                        pEnemyMovement.Init(this);

                        break;
                    }
                }
            }
        }

        public override void BossReady()
        {
            IsReadyBoss = true;
        }
       
        public override void RePositionAll()
        {
            Logger.Log("RePositionAll",LogLevel.Editor);
            // Clearing the flag lets QueueEnemy and Substitution place enemies again.
            isLastPoint = false;

            var vIndexSpawnPoint = 0;
			for (var i = 0; i < Enemies.Count; i++)
            {
                var vEnemy = Enemies[i];

	            // Hit enemies are skipped and do not use up a spawn point.
	            if (vEnemy.isHitted == true)
	            {
		            continue;
	            }
	            
                // Each non-hit enemy takes the next spawn point within the border. When points run
                // out or lie past the last enemy x, the remaining enemies are left where they are.
                while (true)
                {
                    if (vIndexSpawnPoint >= SpawnPoint.Length || SpawnPoint[vIndexSpawnPoint] == null)
                        return;
                    var vSpawnPoint = SpawnPoint[vIndexSpawnPoint];
                    // A point beyond the spawner's last x switches the current enemy to Dead
                    // before ending the pass.
                    if (vSpawnPoint . position . x > CurrentEnemySpawn . LastEnemyXPosition ) {
	                    Logger . Log ( "RePositionAll.Sahanın arkasındayuz. Return" , LogLevel.Editor);
	                    vEnemy.EnemyStateMachine.ChangeState(EnemyState.Dead, false);
	                    return;
                    }
                    // Points outside the border are skipped, and the same enemy tries the next
                    // point.
                    if(Mathf.Abs(vSpawnPoint.position.z) > CharacterManager.IngameManager.CurrentGameMode.BorderLimit)
                    {
                        vIndexSpawnPoint++;
                        continue;
                    }
                    vEnemy.transform.position = vSpawnPoint.position;
                    vEnemy.EnemyStateMachine.ChangeState(EnemyState.Run, false);
                    // Enemies enter the Run state but stay still until RunAllEnemies sets Running.
                    vEnemy.Running = false;
                    vIndexSpawnPoint++;
                    // Only the final enemy in the list can move LastEnemyPosition forward. It does
                    // so only at positive x past the current marker.
                    if (i == Enemies.Count - 1)
                    {
                        if (vEnemy.transform.position.x > 0)
                        {
                            if (vEnemy.transform.position.x > vEnemy.EnemySpawn.LastEnemyPosition.position.x)
                            {
                                vEnemy.EnemySpawn.LastEnemyPosition = vEnemy.transform;
                            }
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Sets Running on every enemy, including hit ones.
        /// </summary>
        public override void RunAllEnemies()
        {
            for (var i = 0; i < Enemies.Count; i++)
            {
                var vEnemy = Enemies[i];
                vEnemy.Running = true;
            }
        }
        public override void StopAllEnemies()
        {
	        Debug . Log ( "Stop All Enemies" ) ;
            for (var i = 0; i < Enemies.Count; i++)
            {
                var vEnemy = Enemies[i];
                vEnemy.Running = false;
            }
        }

        public override void SetSpeedAfterBorn()
        {
        }

        /// <summary>
        /// Beyond the base behaviour, this also makes the boss passive.
        /// </summary>
        public override void PassiveBoss()
        {
            base.PassiveBoss();
            BossPlayer.Passive();
        }

	    public void OnDisable()
	    {
		    // This guard covers a disable that happens before Initialize has set the player
		    // movement.
		    if ( PlayerMovement != null )
		    {
			    PlayerMovement . OnCollisionEnemy -= CollisionEnemy ;
		    }
	    }
	}
}
