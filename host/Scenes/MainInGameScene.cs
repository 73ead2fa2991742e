/// <summary>
/// scnMainInGame.
/// </summary>
public static class MainInGameScene
{
    public static void Build()
    {
    }
}
