using UnityEngine.UI;

/// <summary>
/// The credits popup, opened over the settings; its close button and the back key return there.
/// </summary>
public class PanelCredits : FootballBehaviour
{
    public Button CloseButton;

    private MenuUIManager mMenuUIManager;

    public void Initialize(MenuUIManager menuUIManager)
    {
        mMenuUIManager = menuUIManager;
        CloseButton.onClick.RemoveAllListeners();
        CloseButton.onClick.AddListener(Back);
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

    /// <summary>As the back key does (MenuButtonEvents).</summary>
    private void Back()
    {
        Close();
        mMenuUIManager.GameManager.currentState = MenuStates.Settings;
    }
}
