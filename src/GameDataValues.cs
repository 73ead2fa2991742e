/// <summary>
/// Holds the game-time settings for the RunToGoal and CupMode modes.
/// </summary>
public class GameDataValues
{
    public int GameTimeRunToGoal { get; set; }
    public int GameTimeCupMode { get; set; }
}
