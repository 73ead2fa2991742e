using UnityEngine;

/// <summary>
/// Pays the time missions' rewards.
/// </summary>
public class RewardControls : MonoBehaviour
{
    /// <summary>Gold, the only reward type, is paid in skill cards.</summary>
    public void OnReward(TimeMissionRewardTypes type, int amount)
    {
        WebConnection.Instance.GainSkillCard(amount);
    }
}
