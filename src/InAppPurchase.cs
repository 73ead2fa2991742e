using System.Linq;
using Store;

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
}
