using System;

/// <summary>
/// Tells the player that skill cards are missing and leads to the shop.
/// </summary>
public class PanelNotEnoughCard : FootballBehaviour
{
    /// <summary>
    /// A popup over the current screen; the back key returns to MainGameManager.PrevMenuState.
    /// </summary>
    public void Open(Action onShopClose, bool showShopButton)
    {
        CanvasGroup.Open();
        MainGameManager.Instance.currentState = MenuStates.NotEnoughCard;
    }

    public void Close()
    {
        CanvasGroup.Close();
    }
}
