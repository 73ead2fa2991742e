using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One mission row of RunMissionUI: its text, live colour and finish result.
/// </summary>
public class MissionUIItem : MonoBehaviour
{
    public Text Label;
    public GameObject SuccessIcon;
    public GameObject FailIcon;

    /// <summary>A negative target disables the mission, so its row is hidden.</summary>
    public void Initialize(int target)
    {
        gameObject.SetActive(target >= 0);
    }

    public void UpdateUI(string text)
    {
        Label.text = text;
    }

    public void OnUpdateWithEvent(Color color)
    {
        Label.color = color;
    }

    public void UpdateFinishGame(bool isSuccess)
    {
        SuccessIcon.SetActive(isSuccess);
        FailIcon.SetActive(!isSuccess);
    }
}
