/*
 * Places the pool of enemies in the Enemies list around the player and moves them forward as the
 * run goes on. Initialize, reached through InitializeTimeAttack or InitializeRunToGoal, links the
 * character manager and subscribes to player-movement, game-start and goal events. Game start and
 * each goal call CreateEnemy, which lays the enemies out by spawn points or by Time Attack lanes.
 * During play, Substitution moves one enemy that is out of the stadium to 2.5 units past
 * LastEnemyPosition, on a lane taken from GetPositionZ's shuffle bag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enemy;
using Player;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyController : MonoBehaviour
{
    public Transform[] SpawnPoint;
    public bool EnemyPositionMaxLimit;

    internal bool isLastPoint;
    private CharacterManager mCharacterManager;
    internal Transform PlayerTarget;
    internal PlayerMovement PlayerMovement;
    internal bool CanMovement;
    /// <summary>
    /// Must hold at least as many entries as there are spawn points and Time Attack lanes, since
    /// CreateEnemy indexes it by those counts.
    /// </summary>
    public List<EnemyMovement> Enemies = new List<EnemyMovement>();
    public EnemyMovement HittedEnemy;
    public Transform LastEnemyPosition;
    [Header("TimeAttack")] 
    private List<float> LanePosition;

    int[,] leftPositionTest = new int[,]
    {
        {20, 0},
        {23, 9},
        {27, -9},
        {30, -15},
        {30, 15},
        {36, 0},
        {36, 9},
        {39, -9},
        {39, -15},
        {42, 15}
    };

    private bool mSpawnEnemy;
    private float mStadiumLenght;
    private List<float> PositionZList;
    private List<float> transientPositionZ = new List<float>();
    private List<int> pickedIndex = new List<int>() {0, 1, 2, 3, 4};
    private List<int> transientIndex = new List<int>();

    private void Initialize(CharacterManager characterManager)
    {
        mCharacterManager = characterManager;
        PlayerTarget = mCharacterManager.PlayerMovement.transform;
        PlayerMovement = PlayerTarget.GetComponent<PlayerMovement>();
        PlayGame.OnPlayerMovement += StartTime;
        IngameManager.OnStartGame += InitEnemy;

        mCharacterManager.GoalManager.OnGoal += Goal;

        mSpawnEnemy = false;
        mStadiumLenght = mCharacterManager.IngameManager.Stadium;

        // Five z bands for Substitution. These literals use the int Rnd, which excludes its
        // maximum, so Rnd(-17, -11) gives -17 to -12.
        PositionZList = new List<float>()
        {
            Rnd(-17, -11), Rnd(-10, -4),
            Rnd(-3, 4), Rnd(5, 11),
            Rnd(12, 17)
        };

        // Plain assignment, so transientPositionZ and PositionZList refer to one and the same
        // list.
        transientPositionZ = PositionZList;
    }

    public void InitializeTimeAttack(CharacterManager characterManager)
    {
        Initialize(characterManager);
        // The float overload can return either end of each range; four lanes means Time Attack
        // places four enemies.
        LanePosition = new List<float>()
        {
            Rnd(-7f, -4f), Rnd(-3f, 0f), Rnd(0, 3), Rnd(4, 7),
             
        };
    }

    public void InitializeRunToGoal(CharacterManager characterManager)
    {
        Initialize(characterManager);
    }

    private int Rnd(int min, int max)
    {
        return Random.Range(min, max);
    }
    private float Rnd(float min, float max)
    {
        return Random.Range(min, max);
    }

    public void StartTime()
    {
        mSpawnEnemy = true;
        CanMovement = true;
    }

    void InitEnemy()
    {
        CreateEnemy();
    }

    public void CreateEnemy()
    {
        if (mCharacterManager.IngameManager.CurrentGameType == GameType.SituationMode ||
            mCharacterManager.IngameManager.CurrentGameType == GameType.CupMode)
        {
            for (int i = 0; i < SpawnPoint.Length; i++)
            {
                var enemy = Enemies[i];
                var point = SpawnPoint[i];
                // Spawn points are offsets from the player's x and z, while y comes from the spawn
                // point alone.
                enemy.transform.position = point.position + new Vector3(PlayerTarget.position.x, 0, PlayerTarget.position.z);
            }
        }
        else if (mCharacterManager.IngameManager.CurrentGameType == GameType.TimeAttack)
        {
            int xPos = 15;
            for (int i = 0; i < LanePosition.Count; i++)
            {
                var enemy = Enemies[i];
                var lanePos = LanePosition[i];
                var position = new Vector3(xPos, 0, lanePos);
                enemy.transform.position = position + new Vector3(PlayerTarget.position.x, 0, PlayerTarget.position.z);    
                // Enemies sit 5 units apart in x, starting 15 ahead of the player: 15, 20, 25 and
                // 30 for the four lanes.
                xPos += 5;
                Debug.Log("Enemy Created ...");
            }
        }
    }

    public void Substitution()
    {
        // Once the limit flag is set and the last point has been reached, no more enemies are
        // moved forward.
        if (EnemyPositionMaxLimit && isLastPoint)
            return;

        // Checked before moving, so the move that reaches LastEnemyXPosition still happens and
        // only later calls stop.
        isLastPoint = LastEnemyPosition.position.x >= mCharacterManager.IngameManager.EnemySpawn.LastEnemyXPosition;

        // Only the first enemy outside the stadium moves per call; if all are inside, nothing
        // changes.
        foreach (var enemyMovement in Enemies)
        {
            if (!enemyMovement.inStadium)
            {
                var xPos = LastEnemyPosition.position.x + 2.5f;
                var posz = GetPositionZ(LastEnemyPosition.GetComponent<EnemyMovement>().Target.position.z);
                // The lane is added to the player's z. For example, a last enemy at x 40 with lane
                // -7 and player z 1 puts this enemy at (42.5, 0, -6).
                enemyMovement.transform.position = new Vector3(xPos, 0, posz + PlayerTarget.position.z);
                break;
            }
        }
    }

    /// <summary>
    /// Shuffle bag: each of the five lane indices is handed out once before the bag refills, so
    /// five calls cover every band in random order.
    /// </summary>
    public float GetPositionZ(float z)
    {
        if (transientIndex.Count <= 0)
        {
            transientIndex.AddRange(pickedIndex);

        }

        int randomIndex = Random.Range(0, transientIndex.Count);
        int laneIndex = transientIndex[randomIndex];
        // Index values in the bag are unique, so removing by value drops exactly the picked entry.
        transientIndex.Remove(transientIndex[randomIndex]);
        return transientPositionZ[laneIndex];
    }

    private void Goal(bool isGoal)
    {
        // Every enemy goes passive before CreateEnemy lays them out again from the player's
        // current position.
        foreach (var enemyMovement in Enemies)
        {
            enemyMovement.Passive();
        }
        CreateEnemy();
    }

    /// <summary>
    /// Removes the three subscriptions that Initialize made.
    /// </summary>
    void OnDisable()
    {
        mCharacterManager.GoalManager.OnGoal -= Goal;
        PlayGame.OnPlayerMovement -= StartTime;
        IngameManager.OnStartGame -= InitEnemy;
    }
}
