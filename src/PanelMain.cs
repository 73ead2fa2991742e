/// <summary>
/// The main menu panel.
/// </summary>
public class PanelMain : FootballBehaviour
{
}
