/// <summary>
/// scnRunToGoal.
/// </summary>
public static class RunToGoalScene
{
    public static void Build()
    {
    }
}
