using System.Linq;
using Store;
using UnityEngine;

/// <summary>
/// The game's in-app purchases.
/// </summary>
public class InAppPurchase
{
    public static InAppPurchase Instance { get; } = new InAppPurchase();

    /// <summary>
    /// Registers the shop's items (WebConnection.ShopData) with the store.
    /// </summary>
    public void Initialize()
    {
        AppStore.RegisterProducts(WebConnection.Instance.ShopData.ShopItem.Select(item => item.PriceId));
    }

    /// <summary>
    /// Asks the store for the shop item; it is granted only when the store reports it paid.
    /// </summary>
    public void BuyProduct(string priceId)
    {
        AppStore.Purchase(priceId, OnPurchaseResult);
    }

    private void OnPurchaseResult(string priceId, bool paid)
    {
        if (!paid)
        {
            Debug.Log("OnPurchaseFailed: " + priceId);
            return;
        }

        ShopItem item = WebConnection.Instance.ShopData.ShopItem.First(i => i.PriceId == priceId);
        if (item.GainType == (int)TemplateTools.GainType.WithTrophy)
            WebConnection.Instance.GainTrophy(item.GainAmount);
        else
            WebConnection.Instance.GainSkillCard(item.GainAmount);
    }
}
