/// <summary>
/// The credits popup, opened over the settings; the back key closes it.
/// </summary>
public class PanelCredits : FootballBehaviour
{
    private MenuUIManager mMenuUIManager;

    public void Initialize(MenuUIManager menuUIManager)
    {
        mMenuUIManager = menuUIManager;
    }

    public void Open()
    {
        CanvasGroup.Open();
        mMenuUIManager.GameManager.currentState = MenuStates.Credits;
    }

    public void Close()
    {
        CanvasGroup.Close();
    }
}
