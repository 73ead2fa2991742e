/// <summary>
/// scnTimeAttack.
/// </summary>
public static class TimeAttackScene
{
    public static void Build()
    {
    }
}
