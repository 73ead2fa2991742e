/// <summary>
/// The tutorial's game mode.
/// </summary>
public class TrainingMode : GameMode
{
    public void SetTutorialStepAfterGoal()
    {
    }
}
