/*
 * Represents one kit entry in the menu shop, with its lock state saved in PlayerPrefs. Initialize
 * loads the state from a per-Id key, defaulting free entries to Purchased and priced ones to Lock.
 * Clicking previews the kit and shows either the purchase or the OK button. ButtonPurchase either
 * opens a confirmation dialog, whose confirm callback pays and selects, or selects an owned kit.
 * Selecting first demotes every Selected sibling in the panel's list to Purchased, so only one
 * entry stays Selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class FormaProperty : FootballBehaviour 
{
	public int Id;
	public int Price;

    public Text PriceText;
	public CanvasGroup LockCanvas;

	public MarketPurchaseStates CurrentState;
	
	private MenuUIManager mMenuUiManager;

	public void Initialize (MenuUIManager uiManager, FormaPriceData data)
	{
		mMenuUiManager = uiManager;
		Id = data.Id;
		Price = data.Price;
		PriceText.text = Price.ToString();
		
		string key = "FormaPurchaseState" + Id;
		// A saved state always wins. The price only chooses the default used when the key is
		// missing.
		if (Price <= 0){
			CurrentState = (MarketPurchaseStates)PlayerPrefs.GetInt(key, (int)MarketPurchaseStates.Purchased);
		} else {
			CurrentState = (MarketPurchaseStates)PlayerPrefs.GetInt(key, (int)MarketPurchaseStates.Lock);
		}

		if (CurrentState == MarketPurchaseStates.Lock)
		{
			this.LockCanvas.Open ();
		}
		else {
			this.LockCanvas.Close ();
		}
	}

	public void OnClickForma ()
	{
		Preview();
		// Any state not listed here leaves the buttons unchanged.
		switch(CurrentState)
		{
    		case MarketPurchaseStates.Lock:
    			SetPurchaseButtonsTo(false);
    			break;
    		case MarketPurchaseStates.Purchased:
	        case MarketPurchaseStates.Selected:
    			SetPurchaseButtonsTo(true);
    			break;
		}
	}

	public void SetPurchaseButtonsTo(bool isFormaPurchased)
	{
       mMenuUiManager.ButtonPurchaseGo.SetActive(!isFormaPurchased);
    	mMenuUiManager.ButtonFormaSelectionOk.SetActive(isFormaPurchased);	   
	}

	public void ButtonPurchase()
	{
		// An entry that is already Selected does nothing here.
		switch(CurrentState)
		{
			case MarketPurchaseStates.Lock:
				Purchase();
				break;
	        case MarketPurchaseStates.Purchased:
				Select();
				break;
		}
	}
	
	public void Purchase ()
	{
		// With enough points the dialog gets PurchaseApply and CancelPurchase as callbacks;
		// without them, closing the not-enough screen reopens the customize panel.
		if(WebConnection.Instance.CharacterSkillPoint >= Price)
		{
			mMenuUiManager.PanelFormaUnlock(Price, PurchaseApply, CancelPurchase, "FormaUnlock");
		}
		else
		{
			mMenuUiManager.OpenNotEnoughCard(SkillShopCloseButton);
		}
	}

    void SkillShopCloseButton()
    {
        mMenuUiManager.PanelCustomize.Open();
    }
	
	private void Preview ()
	{
		mMenuUiManager.PanelCharacterSelect.SelectForma (Id);
		mMenuUiManager.PanelCharacterSelect.AddTextToTexture.SetMaterial (mMenuUiManager.PanelCharacterSelect.SelectedChar);
	}
	
	public void Select ()
	{
		UnselectCurrent();
		
		CurrentState = MarketPurchaseStates.Selected;
		// This Save also writes the demotions that UnselectCurrent stored without saving.
		PlayerPrefs.SetInt("FormaPurchaseState" + Id, (int)MarketPurchaseStates.Selected);
		PlayerPrefs.SetInt("SelectedFormaId", Id);
		PlayerPrefs.Save();
		mMenuUiManager.PanelCharacterSelect.SelectForma (Id);
		mMenuUiManager.PanelCharacterSelect.AddTextToTexture.SetMaterial (mMenuUiManager.PanelCharacterSelect.SelectedChar);
	}

	public void PurchaseApply ()
	{
		// Select calls UnselectCurrent again, so the state is saved as Selected before the points
		// are deducted.
		UnselectCurrent();
		
		Select();
		this.LockCanvas.Close();
        mMenuUiManager.PanelMenuUnlock.Close();
		WebConnection.Instance.DecreaseSkillCard(Price);
        mMenuUiManager.MenuPlayerProperties.RefreshTotalThrophyLabels();
		mMenuUiManager.ButtonPurchaseGo.SetActive(false);
	}

	private void UnselectCurrent ()
	{
		// Demotes every Selected entry, not just the first one, so a duplicate left in saved data
		// is also cleared.
		foreach (FormaProperty fp in mMenuUiManager.PanelCustomize.FormaProperties)
		{
			if (fp.CurrentState == MarketPurchaseStates.Selected)
			{
				fp.CurrentState = MarketPurchaseStates.Purchased;
				PlayerPrefs.SetInt("FormaPurchaseState" + fp.Id, (int)fp.CurrentState);
			}
		}
	}

	private void CancelPurchase ()
	{
		mMenuUiManager.PanelMenuUnlock.Close();
	}
}
