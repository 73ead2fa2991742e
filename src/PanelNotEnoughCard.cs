using System;

/// <summary>
/// Tells the player that skill cards are missing and leads to the shop.
/// </summary>
public class PanelNotEnoughCard : FootballBehaviour
{
    public void Open(Action onShopClose, bool showShopButton)
    {
    }

    public void Close()
    {
    }
}
