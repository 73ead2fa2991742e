using UnityEngine;

/// <summary>
/// scnLobby (build index 0): the boot object, the menu managers and their panels.
/// </summary>
public static class LobbyScene
{
    public static void Build()
    {
        var soundManager = SceneWiring.Add<SoundManager>("SoundManager");
        EngineHost.MakePrefab(soundManager.gameObject);

        var lobby = SceneWiring.Add<LobbyManager>("LobbyManager");
        lobby.SoundManager = soundManager;
        var root = SceneWiring.Create("Menu", null, typeof(MainGameManager), typeof(MenuUIManager), typeof(MenuButtonEvents), typeof(SocialManager));
        SceneWiring.Fill(lobby.gameObject, root, soundManager.gameObject);
    }
}
