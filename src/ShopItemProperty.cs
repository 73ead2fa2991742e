/*
 * Fills one shop tile with a card picture, a price, a currency icon, a money label and a localized
 * name. It keeps the price id so that a click on the tile can pass it to whatever listener is
 * attached to OnClickCard.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopItemProperty : MonoBehaviour, IPointerClickHandler
{
    public Image ItemImage;      //image of item(cards)
    public Text CostAmount;      //cost of item
    public Image CostImage;      //image of money

    public Text MoneyText;

    public Text CardName;

    public Action<string> OnClickCard;

    string mPaymentId;

    /// <summary>
    ///  shop view UI - to set shop item( skill card ) .
    /// </summary>
	public void SetShopItemCard(SkillCardShop skillCardShop,Sprite itemSprite, int costAmount,int gainType, string moneyText,string cardName,string priceId)
	{
        if (itemSprite != null)
        {
            ItemImage.sprite = itemSprite;
        }
        else
        {
            Debug.Log("Not found sprite from Resource");
        }
        CostAmount.text = costAmount.ToString();

        // The currency icon is picked by gain type. Any other gain type leaves the sprite that was
        // already on CostImage.
        if(gainType == (int)TemplateTools.GainType.WithSkillCard)
        {
            CostImage.sprite = skillCardShop.SkillCardSprite;
        }
        else if (gainType == (int)TemplateTools.GainType.WithTrophy)
        {
            CostImage.sprite = skillCardShop.TrophyCardSprite;
        }
        mPaymentId = priceId;

        MoneyText.text = moneyText;

        CardName.text = Localization.Localize(cardName);     
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        Logger.Log("Clicked Card", LogLevel.Editor);
        // A click with no listener does nothing. The id passed is the one from the last
        // SetShopItemCard call, or null if that method has not been called yet.
        if (OnClickCard != null) OnClickCard(mPaymentId);
    }

}
