/*
 * Runs the character selection menu. Open shows the canvas and calls Initialize; the first call
 * restores the saved selection and sets up jersey textures and screenshots. Every call refreshes
 * lock states from the bought list and re-applies the current character. SetCharacter previews any
 * character but makes it the selected one (State 2, saved under SelectedCharIndex) only when it is
 * owned. OnUnlockCharacter buys it with skill points or opens the not-enough-cards panel. Item
 * State is 0 for not bought, 1 for bought and 2 for the selected one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Characters;

public class PanelCharacterSelection : FootballBehaviour
{
	public MenuUIManager MenuUIManager;
	public MainGameManager GameManager;

	public CharacterSlider CharacterSlider;
	public AddTextToTexture AddTextToTexture;
	public ScreenshotTaker ScreenshotTaker;

	public MeshRenderer BgRenderer;

	public Button ScreenshotButton;
	public Button PlayGameButton;
	public Text CharacterCostText;

	[Space(10f)]
	public CanvasGroup LockProps;
	public CanvasGroup OpenProps;
	public Text SelectCharText;
	public Text SelectCharDesc;
	public GameObject ButtonCharSelectionOk;
	public GameObject ButtonProfileOk;

	[Space(10f)]
	public CharacterMarketProperty[] CharMarkets;

	[Space(10f)]
	public MenuCharacter SelectedChar;
	public MenuCharacter[] CharPrefabs;

	public WebConnection WebConnection { get { return WebConnection.Instance; } }
	public Characters.CharacterData CharacterData { get { return WebConnection.CharacterData; } }

	private int charItemLimit { get { return WebConnection.CharacterItem.Count; } }
	/// <summary>
	/// charItemIndex is used both as a position in CharPrefabs, CharacterItem and CharMarkets and
	/// as a character Id, so those arrays must be ordered by Id starting at 0.
	/// </summary>
	private int charItemIndex;
	private CanvasGroup canvas;
	private bool isInited;

    internal int RequiredSkillCard;
	public Characters.CharacterItem SelectedCharItem;

	public void Initialize(bool isProfileOpen)
	{
		foreach (var chr in CharPrefabs)
		{
			chr.Initialize(this);
		}

		if (isInited == false)
		{
			isInited = true;

			// The saved value is a character Id written by SetSelectedCharacterState and is used
			// directly as an index.
			charItemIndex = PlayerPrefs.GetInt("SelectedCharIndex", 0);
			SelectedChar = CharPrefabs[charItemIndex];

			AddTextToTexture.InitForma();
			InitSelectedChar();
			ScreenshotTaker.Initialize();
		}
		else
		{
			// Later opens only refocus, because Close hid every model.
			SelectedChar.Focus();
		}

		// Must precede SetCharacter: it resets every State to 0 or 1, and SetCharacter then marks
		// the current owned character as 2 again.
		InitTogglesStates();
		SetCharacter(charItemIndex);
		MenuUIManager.PanelCustomize.InitForma();

		ButtonCharSelectionOk.SetActive(!isProfileOpen);
		ButtonProfileOk.SetActive(isProfileOpen);
	}

	void InitSelectedChar()
	{
		for (int index = 0; index < CharPrefabs.Length; index++)
		{
			CharPrefabs[index].Name = WebConnection.CharacterItem[index].Name;
			if (charItemIndex == CharPrefabs[index].Id)
			{
				SelectedChar = CharPrefabs[index];
				SelectedChar.Focus();
				CharacterCostText.text = WebConnection.CharacterItem[index].SkillCost.ToString();
			}
			else CharPrefabs[index].UnFocus();
		}
	}

	public void Open(bool isProfileOpen)
	{
		if (canvas == null) canvas = GetComponent<CanvasGroup>();

		canvas.Open();
		BgRenderer.enabled = true;
		Initialize(isProfileOpen);
	}

	public void Close()
	{
		if (canvas == null) canvas = GetComponent<CanvasGroup>();

		canvas.Close();
		CloseCharacter();
	}

	public void CloseCharacter()
	{
		BgRenderer.enabled = false;
		foreach (var chr in CharPrefabs)
		{
			chr.UnFocus();
		}
	}

	public void OpenCharacter()
	{
		BgRenderer.enabled = true;
		Initialize(false);
	}

	void InitTogglesStates()
	{
		for (int i = 0; i < CharMarkets.Length; i++)
		{
			// BoughtCharacters is read by the same index as CharMarkets and must be at least as
			// long.
			if (WebConnection.BoughtCharacters[i] == 0)
			{
				CharMarkets[i].LockCanvasGroup.Open();
				WebConnection.CharacterItem[i].State = 0;
				CharMarkets[i].CostText.text = WebConnection.CharacterItem[i].SkillCost.ToString();
			}
			else
			{
				CharMarkets[i].LockCanvasGroup.Close();
				WebConnection.CharacterItem[i].State = 1;
			}
		}

		for (int i = 0; i < CharMarkets.Length; i++)
		{
			CharMarkets[i].Toggle.isOn = (i == charItemIndex);
		}
	}

	public void SetCharacter(int number)
	{
		charItemIndex = number;
		SelectedCharItem = GetSelectedCharItem();

		// A locked character is only previewed: SelectedChar and the saved index stay on the last
		// owned one, while the lock graphics below disable Play.
		if (SelectedCharItem.State != 0)
		{
			SelectedChar = CharPrefabs[charItemIndex];
			SetSelectedCharacterState();
		}

		CharacterSlider.SetPlayerSliders(SelectedCharItem);
		SelectCharText.text = SelectedCharItem.Name;
		SelectCharDesc.text = Localization.Localize(SelectedCharItem.MarketDescKey);

		for (int index = 0; index < CharPrefabs.Length; index++)
		{
			if (index != charItemIndex)
			{
				CharPrefabs[index].UnFocus();
			}
		}

		IdleAnimation();
		CharacterCostText.text = WebConnection.CharacterItem[charItemIndex].SkillCost.ToString();
		CharPrefabs[charItemIndex].Focus();
		SetLockGraphicsTo(SelectedCharItem.State == 0);

		// When a locked character is previewed, SelectedChar is still the previous owned one, so
		// the customize panel receives that character's name and number.
		MenuUIManager.PanelCustomize.CurrentName = SelectedChar.FormaName;
		MenuUIManager.PanelCustomize.CurrentNumber = SelectedChar.FormaNumber;
	}

	Characters.CharacterItem GetSelectedCharItem()
	{
		// Returns null when no item has that Id; SetCharacter requires a match.
		return WebConnection.CharacterItem.FirstOrDefault(item => item.Id == charItemIndex);
	}

	void SetSelectedCharacterState()
	{
		// Demotes any previous selection so only one item holds State 2.
		var charItems = WebConnection.CharacterItem.Where(characterItem => characterItem.State == 2);
		foreach (var charItem in charItems)
		{
			charItem.State = 1;
		}

		WebConnection.SetSelectedCharacterCards(charItemIndex);
		WebConnection.CharacterItemPicked = SelectedCharItem;
		SelectedCharItem.State = 2;
		PlayerPrefs.SetInt("SelectedCharIndex", SelectedCharItem.Id);
	}

	void SetLockGraphicsTo(bool isLocked)
	{
		PlayGameButton.interactable = !isLocked;

		if (isLocked)
		{
			OpenProps.Close();
			LockProps.Open();
		}
		else
		{
			LockProps.Close();
			OpenProps.Open();
		}
	}

	public void SelectForma(int index)
	{
		// index must be within FormaMaterials; the choice is only kept as TempFormaId on the
		// customize panel.
		MenuUIManager.PanelCustomize.TempFormaId = index;
		SelectedChar.BodyMesh.material = SelectedChar.FormaMaterials[index];
	}

	public void SetScreenshotButtonsTo(bool isEnabled)
	{
		ScreenshotButton.interactable = isEnabled;
	}

	public void ShowNameAnimation()
	{
		// The ball shows only during the name animation; IdleAnimation hides it and re-enables the
		// screenshot button disabled below.
		if (CharPrefabs[charItemIndex].BallMesh != null)
		{
			CharPrefabs[charItemIndex].BallMesh.enabled = true;
		}

		CharPrefabs[charItemIndex].ShowName();
		SetScreenshotButtonsTo(false);
	}

	public void IdleAnimation()
	{
		if (CharPrefabs[charItemIndex].BallMesh != null)
		{
			CharPrefabs[charItemIndex].BallMesh.enabled = false;
		}

		SetScreenshotButtonsTo(true);
	}

	private void PurchaseCharacter(int cost)
	{
		// Skill points are deducted first; the item is then recorded as bought and made the
		// selected character at once, so a purchase also changes the saved selection.
		WebConnection.DecreaseSkillCard(cost);
		MenuUIManager.MenuPlayerProperties.RefreshTotalThrophyLabels();

		SelectedChar = CharPrefabs[charItemIndex];

		SetLockGraphicsTo(false);
		SelectedCharItem = GetSelectedCharItem();
		WebConnection.SetBuyingCharacter(charItemIndex);
		SetSelectedCharacterState();

		CharMarkets[charItemIndex].LockCanvasGroup.Close();
	}

	public void OnSelectCharacter(int id)
	{
		// Reselecting the current character and clicks before the first Initialize are ignored.
		if (id == charItemIndex) return;

		if (isInited == false) return;

		SetCharacter(id);
		WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.PlayerSelection);
	}

	public void OnSelectCharacter()
	{
		if (isInited == false) return;

		SetCharacter(charItemIndex);
	}

	public void OnUnlockCharacter()
	{
		int cost = WebConnection.CharacterItem[charItemIndex].SkillCost;
		if (WebConnection.CharacterSkillPoint >= cost)
		{
			PurchaseCharacter(cost);
		}
		else
		{
			// Example: cost 50 with 30 points stores 20 as the shortfall; closing that panel
			// reopens this one in non-profile mode through OnCloseShopButton.
			this.RequiredSkillCard = cost - WebConnection.CharacterSkillPoint;
			GameManager.PrevMenuState = MenuStates.CharacterSelect;
			MenuUIManager.PanelNotEnoughCard.Open(OnCloseShopButton, true);
		}
	}

	private void OnCloseShopButton()
	{
		MenuUIManager.PanelCharacterSelect.Open(false);
	}
}
