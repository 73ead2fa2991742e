/*
 * Shows one card in the card panel and forwards taps to the handler CardManager gives it. SetCard
 * copies a CardItem's values into public fields and labels and looks up the icon by ImageName. It
 * then reads the purchase state from PlayerPrefs under the localized card name and shows the lock
 * with its costs, or hides the lock.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardProperty : FootballBehaviour, IPointerClickHandler
{
    public string Name;
    public string ImageName;
    public int EffortLoseValue;
    public int EffortGainValue;
    public float Ratio;
    public int SkillCost;
    public int TrophyCost;
    public int SortingOrder;
    public string AnimationName;
    public Action<CardProperty> OnClickEvent;

    public Text HeaderText, EffortLoseText, EffortGainText, SkillCostText, TrophyCostText;
    public Image BackGroundImage, CardIconImage;
    public CanvasGroup LockObejct;
    public bool IsFree;
    public PurchaseStates PurchaseState;

    private CardManager mCardManager;
    public void SetCard(CardItem cardItem, CardManager cardManager, Action<CardProperty> clickEvent)
    {
        this.mCardManager = cardManager;
        // The localized text, not cardItem.Name, becomes Name, which is also the PlayerPrefs key
        // for the purchase state.
        this.Name = Localization.Localize(cardItem.Name);
		HeaderText.text = Name;
		ImageName = cardItem.ImageName;
        EffortLoseValue = cardItem.EffortLose;
        EffortGainValue = cardItem.EffortGain;
        EffortLoseText.text = EffortLoseValue.ToString();
        EffortGainText.text = EffortGainValue.ToString();
        Ratio = cardItem.HitRatio;
        SkillCost = cardItem.SkillCost;
        TrophyCost = cardItem.TrophyCost;
        SortingOrder = cardItem.SortingOrder;
        AnimationName = cardItem.AnimationName; 
        OnClickEvent = clickEvent;
        // IsFree must be computed before InitCardState, which uses it as the default. A card
        // costing 0 skill points and 0 trophies defaults to 1 when nothing is stored.
        IsFree = SkillCost == 0 && TrophyCost == 0;
        CardIconImage.sprite = cardManager.CardGraphicSettings.GetSpriteByName(cardItem.ImageName);
        CardIconImage.rectTransform.localScale = Vector3.one;
        CardIconImage.rectTransform.eulerAngles = Vector3.zero;
        

        InitCardState();

        if (PurchaseState == PurchaseStates.Purchased)
        {
            LockObejct.Close();
        }
        else if (PurchaseState == PurchaseStates.NotPurchase)
        {
            // Each cost label is shown only when its cost is above zero. For example, SkillCost 5
            // with TrophyCost 0 shows only the skill cost.
            SkillCostText.gameObject.SetActive(SkillCost > 0);
            SkillCostText.text = SkillCost.ToString();

            TrophyCostText.gameObject.SetActive(TrophyCost > 0);
            TrophyCostText.text = TrophyCost.ToString();
            LockObejct.Open();
        }
    }

    /// <summary>
    /// A value stored under Name overrides the default, and the int is cast directly to
    /// PurchaseStates.
    /// </summary>
    private void InitCardState()
    {
        int purchaseValue = PlayerPrefs.GetInt(Name, IsFree ? 1 : 0);

        this.PurchaseState = (PurchaseStates)purchaseValue;
    }

    /// <summary>
    /// SetCard must run first, since the click invokes OnClickEvent without a null check.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        OnClickEvent.Invoke(this);
    }
}
