using System;
using UnityEngine;

/// <summary>
/// The skill-card shop: one ShopItemProperty row per item of ShopItems.json, bought through
/// InAppPurchase, and a video button that earns skill cards.
/// </summary>
public class SkillCardShop : FootballBehaviour
{
    public Sprite SkillCardSprite;
    public Sprite TrophyCardSprite;
    public ShopItemProperty ShopItemPrefab;

    private Action mOnClose;
    private bool mIsBuilt;

    public void Open(Action onClose)
    {
        mOnClose = onClose;
        if (!mIsBuilt)
            BuildShopItems();

        CanvasGroup.Open();
    }

    public void Close()
    {
        CanvasGroup.Close();
    }

    /// <summary>
    /// The shop's close button: what the opener asked for on closing.
    /// </summary>
    public void ButtonClose()
    {
        Close();
        if (mOnClose != null)
            mOnClose();
    }

    /// <summary>
    /// The free skill cards button: a rewarded video.
    /// </summary>
    public void ButtonWatchVideo()
    {
        WebConnection.Instance.ShowUnityAds(true);
    }

    private void BuildShopItems()
    {
        mIsBuilt = true;
        foreach (ShopItem item in WebConnection.Instance.ShopData.ShopItem)
        {
            ShopItemProperty row = Instantiate(ShopItemPrefab);
            row.transform.SetParent(transform);
            row.SetShopItemCard(this, Resources.Load<Sprite>(item.LogoName), item.GainAmount, item.GainType, item.Price, item.CardName, item.PriceId);
            row.OnClickCard = OnClickCard;
        }
    }

    private void OnClickCard(string priceId)
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
        InAppPurchase.Instance.BuyProduct(priceId);
    }
}
