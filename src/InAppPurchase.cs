/// <summary>
/// The game's in-app purchases.
/// </summary>
public class InAppPurchase
{
    public static InAppPurchase Instance { get; } = new InAppPurchase();

    public void Initialize()
    {
    }
}
