using UnityEngine;

/// <summary>
/// The Time Attack game mode: an endless run through lanes of defenders that ends when effort runs
/// out. The distance run is the score.
/// </summary>
public class TimeAttackMode : GameMode
{
    /// <summary>
    /// Sets no game time (the match has no clock) and ends the match when effort runs out. Slot 1
    /// of the spawn and graphics arrays is the time-attack entry.
    /// </summary>
    public override void Initialize(IngameManager ingameManager)
    {
        base.Initialize(ingameManager);
        CharacterManager characterManager = IngameManager.CharacterManager;
        characterManager.EfforController.EffortValuePerSecondForMode = characterManager.CharacterItem.EffortRateTimeAttack;
        characterManager.EfforController.EffortBoostValuePerSecondForMode = characterManager.CharacterItem.EffortRateBoostTimeAttack;
        characterManager.EfforController.OnEffortOver += IngameManager.PlayGame.FinishGame;
        ingameManager.IsTutorial = false;

        IngameManager.IngameUIManager.Initialize(IngameManager, IngameManager.CurrentGameType);
        IngameManager.CurrentPickupSystem.Initialize(IngameManager);

        IngameManager.EnemySpawn = IngameManager.EnemySpawns[1];
        IngameManager.EnemySpawn.Initialize(characterManager);
        IngameManager.CurrentEnemyGraphicSetting = IngameManager.EnemyGraphicSettings[1];
        IngameManager.CurrentEnemyGraphicSetting.Initialize(IngameManager);
    }

    public override void SetGameModeProperty()
    {
        IngameManager.CharacterManager.PlayerMovement.BorderLimit = BorderLimit;
    }

    public override Vector3 InitStartCameraPosition()
    {
        return CameraStartPosition;
    }

    public override void AfterCollisionWithEnemy()
    {
        IngameManager.EnemySpawn.RePositionAll();
    }

    /// <summary>A distance beyond the high score is saved and reported to the leaderboards.</summary>
    public override void FinishGame()
    {
        base.FinishGame();
        int distance = (int)IngameManager.CharacterManager.RunDistance;
        if (distance > mWebConnection.GetTimeAttackHighScore())
        {
            mWebConnection.SetTimeAttackHighScore(distance);
        }
    }

    public override void RestartGame()
    {
        Application.LoadLevel("scnMainInGame");
        Application.LoadLevelAdditiveAsync("scnTimeAttack");
    }
}
