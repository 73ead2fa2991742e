using UnityEngine;

/// <summary>
/// The game's scenes, registered under their names and build indexes.
/// </summary>
public static class Scenes
{
    /// <summary>As many as the bundled Characters.json and FormaPrice.json list.</summary>
    public const int CharacterCount = 4;
    public const int FormaCount = 5;

    public static void RegisterAll()
    {
        EngineHost.RegisterScene("scnLobby", 0, LobbyScene.Build);
        EngineHost.RegisterScene("scnMainInGame", 1, MainInGameScene.Build);
        EngineHost.RegisterScene("scnRunToGoal", 2, RunToGoalScene.Build);
        EngineHost.RegisterScene("scnTimeAttack", 3, TimeAttackScene.Build);
        EngineHost.RegisterScene("scnTraining", 4, TrainingScene.Build);
    }
}
