/// <summary>
/// Pays the time missions' rewards.
/// </summary>
public class RewardControls
{
    public void OnReward(TimeMissionRewardTypes type, int amount)
    {
    }
}
