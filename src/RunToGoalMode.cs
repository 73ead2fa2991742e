/*
 * Game mode for run-to-goal levels. Initialize sets the timer and effort rates, loads the level's
 * mission targets, starts the mission controller and a repeating effort check, and sets up UI,
 * pickups, enemy spawns and enemy graphics. During play each mission success calls
 * UpdateMissionComplete, which ends the game once three missions pass. FinishGame reports each
 * mission flag and the run's stats and, on success, raises the character level.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.SceneManagement;

public class RunToGoalMode : GameMode
{
    public Player.PlayerMovement PlayerMovement
    {
        get
        {
            return this.IngameManager.CharacterManager.PlayerMovement;
        }
    }

    /// <summary>
    /// Created in Initialize; RunMissionController writes the flags and CompletedMissions counts
    /// them.
    /// </summary>
    public RunCheckMission RunCheckMission
    {
        get;
        set;
    }

    /// <summary>
    /// Set by UpdateMissionComplete. FinishGame reads it to choose between the next-level path and
    /// the retry path.
    /// </summary>
    public bool MissionCompleted = false;

    private void GetMissionDatas()
    {
        // Mission data must be set before the controller initializes, because its Initialize reads
        // CurrentRunMission.MarkedGoal to decide on the marker.
        SetMissionData();
        this.IngameManager.RunMissionController.Initialize(this.IngameManager);
    }

    private void SetMissionData()
    {
        var playerLevel = WebConnection.Instance.GetCharacterLevel();

        // Picks the first mission whose LevelId equals the player's level; with no match,
        // FirstOrDefault gives null.
        this.IngameManager.CurrentRunMission = mWebConnection.RunMissionData.FirstOrDefault(i => i.LevelId == playerLevel);
        Debug.Log("InGameMAnager.CurrentRunMission " + this.IngameManager.CurrentRunMission.DribblePast);
        
    }


    public void CheckEffortMission()
    {
        this.IngameManager.RunMissionController.IsEffortMission();
    }

    public override void Initialize(IngameManager ingameManager)
    {
        base.Initialize(ingameManager);

        // Game time and effort rates come from the game data and from the character item's values
        // for this mode.
        int time = this.IngameManager.WebConnection.GameData.GameTimeRunToGoal;
        this.IngameManager.PlayGame.SetGameTime(time);

        this.IngameManager.CharacterManager.EfforController.EffortValuePerSecondForMode = this.IngameManager.CharacterManager.CharacterItem.EffortRateRunToGoal;
        this.IngameManager.CharacterManager.EfforController.EffortBoostValuePerSecondForMode = this.IngameManager.CharacterManager.CharacterItem.EffortBoostRateRunToGoal;

        ingameManager.IsTutorial = false;

        // Created before GetMissionDatas, because the controller's handlers write into it as soon
        // as they are hooked.
        this.RunCheckMission = new RunCheckMission();

        GetMissionDatas();

        // Polls effort first after 10 seconds and then every 3 seconds, until FinishGame cancels
        // it.
        InvokeRepeating("CheckEffortMission", 10, 3);

        this.IngameManager.IngameUIManager.Initialize(this.IngameManager, this.IngameManager.CurrentGameType);

        this.IngameManager.CurrentPickupSystem.Initialize(this.IngameManager);

        // Slot 0 of the spawn array and of the graphics array is used here. A null slot logs a
        // warning and skips that setup.
        if (this.IngameManager.EnemySpawns[0] != null)
        {
            this.IngameManager.EnemySpawn = this.IngameManager.EnemySpawns[0];
            this.IngameManager.EnemySpawn.Initialize(IngameManager.CharacterManager);
        }
        else
        {
            Debug.LogWarning("RunToGoalMode.IngameManager.EnemySpawn 0 value is null. Must be not null");
        }

        if (this.IngameManager.EnemyGraphicSettings[0] != null)
        {
            this.IngameManager.CurrentEnemyGraphicSetting = this.IngameManager.EnemyGraphicSettings[0];
            this.IngameManager.CurrentEnemyGraphicSetting.Initialize(this.IngameManager);
        }
        else
        {
            Debug.LogWarning("RunToGoalMode.InGameManager.EnemyGraphicSetting array[0] value is null. Must be not null");
        }
    }

    public override void PlayerMovement_Execute()
    {
        base.PlayerMovement_Execute();

        // Past x = 120, the marker's x line, the player shoots or crosses once and the boost
        // button is disabled. IsShooting blocks repeats.
        if(PlayerMovement.transform.position.x > 120 && !PlayerMovement.IsShooting)
        {
            this.IngameManager.IngameUIManager.ButtonBoost.SetButtonActivationTo(false);
            PlayerMovement.ChooseShotOrCrossBall();

            PlayerMovement.IsShooting = true;
        }
    }

    public override void SetGameModeProperty()
    {
        // Copies this mode's border and fog settings into the player and the global
        // RenderSettings; FogThreshold.x is the fog start and .y its end.
        this.IngameManager.CharacterManager.PlayerMovement.BorderLimit = BorderLimit;

        RenderSettings.fogColor = FogColor;
        RenderSettings.fogMode = FogType;
        RenderSettings.fogDensity = FogDensity;
        RenderSettings.fogStartDistance = FogThreshold.x;
        RenderSettings.fogEndDistance = FogThreshold.y;
    }

    public override void AfterCollisionWithEnemy()
    {
        this.IngameManager.EnemySpawn.RePositionAll();
    }

    public override void OnClickCard(CardProperty card)
    {
        this.IngameManager.CharacterManager.CardManager.DecreaseEffor(card);
    }

    public override Vector3 InitStartCameraPosition()
    {
        return CameraStartPosition;
    }

    /// <summary>
    /// Three passed missions out of five pass the level. Dribble counts only when its target is not
    /// -1, so with dribble off a level needs three of the other four. For example, goal, trophy and
    /// a passing dribble give 3.
    /// </summary>
    public bool CompletedMissions()
    {
        var missionCount = 0;
        if (RunCheckMission.IsDribblePast && IngameManager.CurrentRunMission.DribblePast != -1)
        {
            missionCount++;
        }
        if (RunCheckMission.IsEffort)
        {
            missionCount++;
        }
        if (RunCheckMission.IsGoal)
        {
            missionCount++;
        }
        if (RunCheckMission.IsTrophy)
        {
            missionCount++;
        }
        if (RunCheckMission.IsMarkedGoal)
        {
            missionCount++;
        }

        return missionCount >= 3 ? true : false;
    }

    public void UpdateMissionComplete()
    {
        // Runs after each mission success. On a true result it marks the manager, sets the finish
        // header and ends the game through PlayGame.
        MissionCompleted = CompletedMissions();
        if (MissionCompleted)
        {
            this.IngameManager.MissionCompleted = true;
            this.IngameManager.CharacterManager.FinishGame.RunToGoalHeader.text = Localization.Localize("ID_MissionCompleted");
            this.IngameManager.PlayGame.FinishGame();

            string ANIM_STATE_NAME = "Happy";
            
            this.IngameManager.CharacterManager.PlayerMovement.StartTriggerAnimationWitoutState(ANIM_STATE_NAME);
        }
    }

    public override void FinishGame()
    {
        base.FinishGame();

        // Stops the effort poll, then runs one last effort check unless the level was already won,
        // so the effort flag reflects the end state.
        CancelInvoke("CheckEffortMission");

        if (!MissionCompleted)
        {
            CheckEffortMission();
        }

        // Pushes each flag to its finish row before Initialize below sets up the finish text.
        this.IngameManager.CharacterManager.FinishGame.RunMissionUI.MissionDribble.UpdateFinishGame(this.RunCheckMission.IsDribblePast);
        this.IngameManager.CharacterManager.FinishGame.RunMissionUI.MissionEffort.UpdateFinishGame(this.RunCheckMission.IsEffort);
        this.IngameManager.CharacterManager.FinishGame.RunMissionUI.MissionGoal.UpdateFinishGame(this.RunCheckMission.IsGoal);
        this.IngameManager.CharacterManager.FinishGame.RunMissionUI.MissionMarkedGoal.UpdateFinishGame(this.RunCheckMission.IsMarkedGoal);
        this.IngameManager.CharacterManager.FinishGame.RunMissionUI.MissionTrophy.UpdateFinishGame(this.RunCheckMission.IsTrophy);

        this.IngameManager.IngameUIManager.RunGoalCanvas.Open();
        this.IngameManager.IngameUIManager.TimeAttackCanvas.Close();
        this.IngameManager.IngameUIManager.CupModeCanvas.Close();
        // The new-game button reads NextLevel after a win and Retry otherwise.
        this.PlayerMovement.CharacterManager.FinishGame.NewGameButton.GetComponentInChildren<UnityEngine.UI.Text>().text = Localization.Localize(MissionCompleted ? "NextLevel" : "Retry");
        if (MissionCompleted)
        {
            this.mWebConnection.SetCharacterLevel();
            this.LevelUpParticle.SetActive(true);
            this.IngameManager.IngameUIManager.FinishPanel.GetComponent<Animation>().Play("animFinishRtgSuccess");
        }
        else
        {
            this.IngameManager.IngameUIManager.FinishPanel.GetComponent<Animation>().Play("animFinishRtgFail");
        }

        int trophyCount = this.IngameManager.CharacterManager.TrophyCount;
        int goalCount = this.IngameManager.CharacterManager.GoalManager.GoalCount;

        var currentEffort = this.IngameManager.CharacterManager.EfforController.CurrentEffort;
        var startedEffort = this.IngameManager.CharacterManager.EfforController.StartedEffort;

        // Same percentage as the effort mission, shown truncated to an int; 45 left of 60 shows
        // 75.
        var effortLeftPercent = (100 * currentEffort) / startedEffort;

        this.IngameManager.IngameUIManager.EffortRunModeText.text = ((int)effortLeftPercent).ToString();
        this.IngameManager.IngameUIManager.TrophyRunModeText.text = trophyCount.ToString();
        this.IngameManager.IngameUIManager.SkillCountRunModeText.text = mWebConnection.CurrentGainedSkillPoint.ToString();
        this.IngameManager.IngameUIManager.GoalCountText.text = goalCount.ToString();

        this.IngameManager.CharacterManager.FinishGame.RunMissionUI.Initialize(this.IngameManager.IngameUIManager, MissionUI.Finish);
    }

    public override void RestartGame()
    {
        base.RestartGame();
        StartCoroutine(LoadRunToGoal());
    }

    /// <summary>
    /// Sets the game type, loads the main scene, then adds the run-to-goal scene additively and
    /// waits for that load.
    /// </summary>
    System.Collections.IEnumerator LoadRunToGoal()
    {
        WebConnection.Instance.GameType = GameType.RunToGoal;
        
        Application.LoadLevel("scnMainInGame");
        AsyncOperation asyncLoadLevel = Application.LoadLevelAdditiveAsync("scnRunToGoal");
        yield return asyncLoadLevel;
    }
}
