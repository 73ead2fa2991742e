using UnityEngine;

/// <summary>
/// One mission row of RunMissionUI.
/// </summary>
public class MissionUIItem : MonoBehaviour
{
    public void Initialize(int target)
    {
    }

    public void UpdateUI(string text)
    {
    }

    public void OnUpdateWithEvent(Color color)
    {
    }

    public void UpdateFinishGame(bool isSuccess)
    {
    }
}
