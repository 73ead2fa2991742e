/// <summary>
/// Record keyed by LevelId with Goal, Effort, Trophy, DribblePast and MarkedGoal integers.
/// </summary>
public class RunMissionData
{
    public int LevelId { get; set; }
    public int Goal { get; set; }
    public int Effort { get; set; }
    public int Trophy { get; set; }
    public int DribblePast { get; set; }
    public int MarkedGoal { get; set; }
}
