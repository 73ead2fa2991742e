using UnityEngine.UI;

/// <summary>
/// Popup shown when a cup season is complete.
/// </summary>
public class PanelTournamentComplete : FootballBehaviour
{
    public Text TrophyText;

    /// <summary>Shows the trophies the season paid.</summary>
    public void Open(int trophy)
    {
        TrophyText.text = "+" + trophy;
        CanvasGroup.Open();
    }

    /// <summary>The popup's OK button.</summary>
    public void Close()
    {
        CanvasGroup.Close();
    }
}
