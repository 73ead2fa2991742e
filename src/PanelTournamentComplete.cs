/// <summary>
/// Popup shown when a cup season is complete.
/// </summary>
public class PanelTournamentComplete : FootballBehaviour
{
    public void Open(int trophy)
    {
    }
}
