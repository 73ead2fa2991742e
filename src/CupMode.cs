/*
 * Runs cup play. Initialize sets the cup game time and effort rates, selects the third enemy spawn
 * and enemy graphic setting, sets up the UI and pickups, and reads stage, level and enemy
 * formation from the current team. FinishGame shows the cup finish panel, advances the level when
 * goals reach the team's minimum, and fills the goal, effort-percentage and skill-point labels.
 * Progress is saved to PlayerPrefs as "stage;level", moving to the next season when the level
 * reaches MAX_TEAM_COUNT and seasons remain. RestartGame reloads the main scene and adds the run
 * scene.
 */
using UnityEngine;
using System.Collections;

public class CupMode : GameMode {

    /// <summary>
    /// Levels per season: when the level index reaches this value, the tournament is complete.
    /// </summary>
    const int MAX_TEAM_COUNT = 6;
    TeamItem mCurrentTeamData;

    public int CurrentStage;
    public int CurrentLevel;
    public int CurrentEnemyFormaIndex;

    public Player.PlayerMovement PlayerMovement
    {
        get 
        {
            return IngameManager.CharacterManager.PlayerMovement;
        }
    }

    public override void Initialize(IngameManager ingameManager)
    {
        base.Initialize(ingameManager);
        // Cup-specific game time and effort drain rates are pushed to PlayGame and EfforController
        // before play.
        var gameTime = IngameManager.WebConnection.GameData.GameTimeCupMode;
        IngameManager.PlayGame.SetGameTime(gameTime);
        IngameManager.CharacterManager.EfforController.EffortValuePerSecondForMode = IngameManager.CharacterManager.CharacterItem.EffortRateCupMode;
        IngameManager.CharacterManager.EfforController.EffortBoostValuePerSecondForMode = IngameManager.CharacterManager.CharacterItem.EffortRateBoostCupMode;

        ingameManager.IsTutorial = false;
        // Slot 2 of EnemySpawns and EnemyGraphicSettings belongs to this mode. If the slot is
        // empty, only a log line is written and the previous EnemySpawn stays in place.
        if (IngameManager.EnemySpawns[2] != null)
        {
            IngameManager.EnemySpawn = IngameManager.EnemySpawns[2];
            IngameManager.EnemySpawn.Initialize(IngameManager.CharacterManager, null);
        }
        else
        {
            Debug.Log("CupMode.IngameManager.EnemySpawn 2 value is null. Must be not null");
        }
        if (IngameManager.EnemyGraphicSettings[2] != null)
        {
            IngameManager.CurrentEnemyGraphicSetting = IngameManager.EnemyGraphicSettings[2];
            IngameManager.CurrentEnemyGraphicSetting.Initialize(IngameManager);
        }
        else
        {
            Debug.Log("CupMode.InGameManager.EnemyGraphicSetting array[2] value is null. Must be not null");
        }

        // The team data must be set before the level fields below are filled and before FinishGame
        // reads MinGoalCount.
        mCurrentTeamData = mWebConnection.CurrentTeam;

        // Fog is switched off here, while SetGameModeProperty sets only colour, mode, density and
        // distances.
        RenderSettings.fog = false;

        #region Game Mode Setter functions
        IngameManager.IngameUIManager.Initialize(IngameManager, IngameManager.CurrentGameType);
        IngameManager.CurrentPickupSystem.Initialize(IngameManager);
        #endregion

        CurrentLevel = mCurrentTeamData.LadderIndex;
        CurrentStage = mCurrentTeamData.Season;
        CurrentEnemyFormaIndex = mCurrentTeamData.EnemyFormaIndex;
    }

    public override void SetGameModeProperty()
    {
        IngameManager.CharacterManager.PlayerMovement.BorderLimit = BorderLimit;
        RenderSettings.fogColor = FogColor;
        RenderSettings.fogMode = FogType;
        RenderSettings.fogDensity = FogDensity;
        RenderSettings.fogStartDistance = FogThreshold.x;
        RenderSettings.fogEndDistance = FogThreshold.y;
    }

    #region Over
    public override void FinishGame()
    {
        base.FinishGame();

        IngameManager.IngameUIManager.FinishPanel.GetComponent<Animation>().Play("animFinishCupMode");
        // Reaching the team's MinGoalCount unlocks the next level. With a minimum of 3, scoring
        // two goals saves nothing.
        bool next = IngameManager.CharacterManager.GoalManager.GoalCount >= mCurrentTeamData.MinGoalCount;

        SetNextLevel(next);

        IngameManager.IngameUIManager.GoalCountCupModeText.text = IngameManager.CharacterManager.GoalManager.GoalCount.ToString();
        var currentEf = IngameManager.CharacterManager.EfforController.CurrentEffort;
        var startedEf = IngameManager.CharacterManager.EfforController.StartedEffort;
        // Remaining effort as a percentage of starting effort, cut to an int for display. For
        // example, 45 left of 60 shows 75.
        var result = (100 * currentEf / startedEf);

        IngameManager.IngameUIManager.EffortCupModeText.text = ((int)result).ToString();

        IngameManager.IngameUIManager.RunGoalCanvas.Close();
        IngameManager.IngameUIManager.TimeAttackCanvas.Close();
        IngameManager.IngameUIManager.CupModeCanvas.Open();

        IngameManager.IngameUIManager.GainSkillPointText.transform.parent.gameObject.SetActive(true);
        IngameManager.IngameUIManager.GainSkillPointText.text = mWebConnection.CurrentGainedSkillPoint.ToString();

    }

    void SetNextLevel(bool isNext)
    {
        if (isNext)
        {
            // The pre-increment updates CurrentLevel and passes the new value, so winning level 2
            // saves level 3.
            SaveCupModeToPlayerPrefs(CurrentStage, ++CurrentLevel);
        }
    }

    public void SaveCupModeToPlayerPrefs(int stage, int level)
    {
        // If the stored maximum level is above the new level, the method returns before saving or
        // awarding anything.
        int currentLevel = mWebConnection.GetCupModeMaxLevel();

        #region Check already completed yet
        if (currentLevel > level)
        {
            Debug.Log("gecmiste oynadimkii");
            return;
        }
        #endregion

        #region Go to new tournament
        // Winning level 5 gives level 6, which ends the tournament. Stage 1 becomes stage 2 at
        // level 0 when MaxSeasonCount is above 1; otherwise stage and level stay as they are. In
        // both cases 150 trophies are granted and the completion panel opens.
        if (level == MAX_TEAM_COUNT)
        {
            if (mWebConnection.MaxSeasonCount > stage)
            {
                ++stage;
                level = 0;
            }
            else
            {
                Debug.Log("You completed all seasons in game.");
            }
            mWebConnection.GainTrophy(150);
            IngameManager.IngameUIManager.PanelTournamentComplete.Open(150);
            IngameManager.IngameUIManager.MenuPlayerProperties.RefreshTotalThrophyLabels();
        }
        #endregion

        // For example, "2;0" after the season rollover above.
        string cup = stage + ";" + level;
        PlayerPrefs.SetString("CupInfo", cup);
    }
    #endregion

    public override void OnClickCard(CardProperty card)
    {
        IngameManager.CharacterManager.CardManager.DecreaseEffor(card);
    }

    public override Vector3 InitStartCameraPosition()
    {
        return CameraStartPosition;
    }

    /// <summary>
    /// After a collision with an enemy, every enemy is repositioned through the current spawn.
    /// </summary>
    public override void AfterCollisionWithEnemy()
    {
        IngameManager.EnemySpawn.RePositionAll();
    }

    public override void PlayerMovement_Execute()
    {
        base.PlayerMovement_Execute();
        // Once the player passes x = 120, the shot or cross is chosen once, and IsShooting blocks
        // repeats on later frames.
        if (PlayerMovement.transform.position.x > 120f && !PlayerMovement.IsShooting)
        {
            PlayerMovement.ChooseShotOrCrossBall();
            PlayerMovement.IsShooting = true;
            return;
        }
    }

    public override void RestartGame()
    {
        StartCoroutine(LoadCupMode());
    }

    IEnumerator LoadCupMode()
    {
        // Loads scnMainInGame in place of the open scenes, then adds scnRunToGoal additively, with
        // the coroutine waiting on that async load.
        Application.LoadLevel("scnMainInGame"); 
        AsyncOperation asyncLoadLevel = Application.LoadLevelAdditiveAsync("scnRunToGoal");
        yield return asyncLoadLevel;
    }
}
