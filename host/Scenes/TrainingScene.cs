/// <summary>
/// scnTraining.
/// </summary>
public static class TrainingScene
{
    public static void Build()
    {
    }
}
