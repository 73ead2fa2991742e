/*
 * Holds the in-game player state and wires the player's subsystems together. Initialize picks the
 * player model saved under SelectedCharIndex, passes itself to the goal, card, finish and level
 * components, and subscribes to game start and enemy collisions. Counters for dribbles,
 * dribble-pasts, collisions and trophies are kept here. The speed methods write the movement
 * speed, and in one case the animator speed, and fall back to the effort speed once effort is
 * over. Goals raise GoalCount, refresh the goal label and award skill cards.
 */
using System;
using UnityEngine;
using Characters;

public class CharacterManager : FootballBehaviour
{

    #region Events

    public event Action<int> OnDribblePast;

    #endregion

    #region Properties
    public IngameManager IngameManager;
    [Header("Property", order = 10)]
    public Transform StartPosition;
    public CharacterItem CharacterItem;

    public GoalManager GoalManager;

    public CardManager CardManager;

    public Player.PlayerMovement PlayerMovement { get; set; }
    public float RunDistance { get; set; }
    public int DribbleCount { get; set; }
    public int CollisionEnemyCount { get; set; }
    public int DribblePastCount { get; set; }
    public int TrophyCount { get; set; }
    public bool SpecialPause { get; set; } = false;
    #endregion

    public FinishGame FinishGame;
    public EffortController EfforController;
    public CharacterLevel CharacterLevel;
    public void IncreaseTrophyCount()
    {
        TrophyCount++;
    }
    /// <summary>
    /// The event fires after the increment, so listeners receive the new count.
    /// </summary>
    public void IncreaseDribblePastCount()
    {
        DribblePastCount++;
        if (OnDribblePast != null)
        {
            OnDribblePast(DribblePastCount);
        }
    }

    public Player.PlayerMovement[] Players;
    /// <summary>
    /// OnCheckDribble is invoked without a null check, so it must be assigned before the first
    /// dribble.
    /// </summary>
    public void IncreaseDribbleCount()
    {
        DribbleCount++;
        OnCheckDribble(DribbleCount);
    }

    public Action<int> OnCheckDribble;
    /// <summary>
    /// SetPlayer must come first so that PlayerMovement exists when its collision event is
    /// subscribed. IngameManager is assigned before the subsystems start, since they reach it
    /// through this manager.
    /// </summary>
    public void Initialize(IngameManager ingameManager)
    {
        SetPlayer();
        this.IngameManager = ingameManager;

        GoalManager.Initialize(this);

        CardManager.Initialize(this);

        FinishGame.Initialize(this);

        CharacterLevel.Initialize(this);

        IngameManager.OnStartGame += StartingGame;
        PlayerMovement.OnCollisionEnemy += CollisionEnemy;

    }

    private void CollisionEnemy()
    {
        CollisionEnemyCount++;
    }

    /// <summary>
    /// Every model is hidden first and then the chosen one is shown; the reverse order would hide
    /// the chosen model too. The saved index must be within Players.
    /// </summary>
    private void SetPlayer()
    {
        int playerId = PlayerPrefs.GetInt("SelectedCharIndex", 0);
        PlayerMovement = Players[playerId];
        foreach (Player.PlayerMovement player in Players)
        {
            player.Hide();
        }

        PlayerMovement.Show(this);
    }

    /// <summary>
    /// Removes both subscriptions made in Initialize.
    /// </summary>
    public void OnDisable()
    {
        IngameManager.OnStartGame -= StartingGame;

        if (PlayerMovement != null)
        {
            PlayerMovement.OnCollisionEnemy -= CollisionEnemy;
        }
    }

    /// <summary>
    /// SetGoal with no argument only writes the current count to the goal label and awards nothing.
    /// </summary>
    public void StartingGame()
    {
        PlayerMovement.CharacterBoostSpeed = CharacterItem.BoostSpeed;
        SetPlayerSpeedWithAnimationSpeed(CharacterItem.Speed);
        SetGoal();
    }

    public void CharacterProperty(CharacterItem charItem)
    {
       CharacterItem = charItem;
    }

    private void LateUpdate()
    {
        // Measures along x only, so the value is negative while the player is behind the start
        // position.
        RunDistance = PlayerMovement.transform.position.x - StartPosition.position.x;
    }


    /// <summary>
    /// Example: with GoalCount 3, SetGoal(1) makes it 4 and awards 1 skill card. Since 4 % 4 == 0
    /// it awards 5 more, 6 in all.
    /// </summary>
    private void SetGoal(int goal = 0)
    {
        GoalManager.GoalCount += goal;
        IngameManager.IngameUIManager.GoalText.text = "" + GoalManager.GoalCount;

        if (goal != 0)
        {
            if (GoalManager.GoalCount > 0)
            {
                IngameManager.WebConnection.GainSkillCard(1);

                if (GoalManager.GoalCount % 4 == 0)
                {
                    IngameManager.WebConnection.GainSkillCard(5);
                }
            }

            // The goal's cards are paid first: a goal that meets the missions ends the match here.
            if (IngameManager.CurrentGameType == GameType.RunToGoal)
            {
                IngameManager.RunMissionController.IsGoalMission(true);
            }

        }
    }


    /// <summary>
    /// The animator runs at speed relative to the character's base speed. For example, base 8 and
    /// speed 12 give 1.5, while speed 0 gives 0, which is raised to 0.1 so the animator never
    /// stops. Once effort is over, the requested speed is ignored.
    /// </summary>
    public void SetPlayerSpeedWithAnimationSpeed(float speed)
    {
        if (!PlayerMovement.IsEffortOver)
        {
            PlayerMovement.Speed = speed;
            PlayerMovement.currentSpeed = speed;

            PlayerMovement.PlayerAnimator.speed = PlayerMovement.Speed / CharacterItem.Speed;

            if (PlayerMovement.PlayerAnimator.speed <= 0)
            {
                PlayerMovement.PlayerAnimator.speed = 0.1f;
            }
        }
        else
        {
            PlayerMovement.Speed = PlayerMovement.currentSpeed = PlayerMovement.EffortSpeed;
        }
        
    }
    /// <summary>
    /// Leaves the animator speed as it is, except that it raises a speed at or below 0 to 0.1. A
    /// boost therefore speeds up movement but not the animation.
    /// </summary>
    public void SetPlayerSpeed(float speed)
    {
        if(!PlayerMovement.IsEffortOver)
        {
            PlayerMovement.Speed = speed;
            PlayerMovement.currentSpeed = speed;

            if (PlayerMovement.PlayerAnimator.speed <= 0)
            {
                PlayerMovement.PlayerAnimator.speed = 0.1f;
            }
        }
        else
        {
            PlayerMovement.Speed = PlayerMovement.currentSpeed = PlayerMovement.EffortSpeed;
        }
      
    }

    public void SetPlayerDirection(int direction)
    {
        PlayerMovement.MoveDirection = (MoveDirections)direction;
    }

    public void ResetPlayerDirection()
    {
        PlayerMovement.MoveDirection = MoveDirections.None;
    }

    /// <summary>
    /// The first press stores the current speed as the base, and later calls reuse it. For example,
    /// base 6 with a boost of 1.5 gives 9. Release clears the boost and restores the base speed,
    /// including the animator speed.
    /// </summary>
    public void SetPressScreenSpeed(bool isAvaiable)
    {
        if (isAvaiable)
        {
            if (!PlayerMovement.IsBoostActive)
            {
                PlayerMovement.IsBoostActive = true;
                PlayerMovement.PressScreenSpeed = PlayerMovement.Speed;
            }
            float speed = PlayerMovement.PressScreenSpeed * PlayerMovement.CharacterBoostSpeed;
            SetPlayerSpeed(speed);
        }
        else
        {
            PlayerMovement.IsBoostActive = false;
            SetPlayerSpeedWithAnimationSpeed(PlayerMovement.PressScreenSpeed);
        }
    }

    public void SetPlayerSpeedDefault()
    {
        if (!PlayerMovement.IsEffortOver)
        {
            SetPlayerSpeedWithAnimationSpeed(CharacterItem.Speed);
        }
    }

    /// <summary>
    /// Only a true value counts a goal; false does nothing.
    /// </summary>
    public void GoalTime(bool goal)
    {
        if (goal)
        {
            SetGoal(1);
        }
    }
}
