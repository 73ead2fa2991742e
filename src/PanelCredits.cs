/// <summary>
/// The credits popup.
/// </summary>
public class PanelCredits : FootballBehaviour
{
    public void Initialize(MenuUIManager menuUIManager)
    {
    }

    public void Open()
    {
    }

    public void Close()
    {
    }
}
