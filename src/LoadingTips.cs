/// <summary>
/// The loading screen.
/// </summary>
public class LoadingTips : FootballBehaviour
{
    public void Open()
    {
    }

    public void Close()
    {
    }
}
