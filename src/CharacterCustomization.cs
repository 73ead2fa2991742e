/*
 * Runs the menu panel where the player sets the shirt name and number of the selected menu
 * character. Open shows the panel and fills every name and number label. ChangeName and
 * ChangeNumber read the input fields, pass the text to the selected character and to
 * AddTextToTexture, play a button sound and set the menu state to Customization. InitForma applies
 * the saved forma material, name and number from PlayerPrefs to every menu character. The forma
 * list methods pass setup, purchase and selection to the FormaProperty entries, indexed by
 * TempFormaId.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterCustomization : MonoBehaviour
{
    public MainGameManager MainGameManager;
    public CanvasGroup Panel;
    public InputField NameField, NumberField;
    public string CurrentName, CurrentNumber ;
    public Text[] NumberLabels;
    public Text[] NameLabels;
    internal WebConnection WebConnection;
    internal bool isTextSet;
    public FormaProperty[] FormaProperties;
    internal int TempFormaId;
    public AddTextToTexture AddTextToTexture;
    public PanelCharacterSelection PanelCharacterSelection;

    /// <summary>
    /// Set to true by a name edit and to false by a number edit; it starts as true.
    /// </summary>
    internal bool isNameTyped=true;
	public void Open()
    {
        Panel.Open();
        InitPlayerCostume();
    }

	public void Close()
	{
		Panel.Close();
	}
    /// <summary>
    /// Stores the WebConnection reference here, although the refresh and change methods read
    /// WebConnection.Instance directly.
    /// </summary>
    public void InitPlayerCostume()
    {
        WebConnection = WebConnection.Instance;
        RefreshNumberLabels();
        RefreshNameLabels();
      
    }

    public void ChangeName()
    {
        isNameTyped = true;
        CurrentName = NameField.text;

        // The labels are refreshed before the character is updated, so an empty field is first
        // replaced by the user name. The character and the texture then receive that user name.
        RefreshNameLabels();

        PanelCharacterSelection.SelectedChar.SetFormaName(CurrentName);
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
        MainGameManager.SetStateTo(MenuStates.Customization);
        AddTextToTexture.SetFormaNameTo(PanelCharacterSelection.SelectedChar, CurrentName);
    }


    /// <summary>
    /// Unlike the name, an empty number has no fallback and is passed on as empty.
    /// </summary>
    public void ChangeNumber()
    {
        isNameTyped = false;
        CurrentNumber = NumberField.text;

        PanelCharacterSelection.SelectedChar.SetFormaNumber(CurrentNumber);

        RefreshNumberLabels();
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
        MainGameManager.SetStateTo(MenuStates.Customization);
        AddTextToTexture.SetFormaNumberTo(PanelCharacterSelection.SelectedChar, CurrentNumber);
    }

    private void RefreshNameLabels()
    {
        if (string.IsNullOrEmpty(CurrentName))
        {
            CurrentName = WebConnection.Instance.UserName;
        }

        for (int i = 0; i < NameLabels.Length; i++)
            NameLabels[i].text = CurrentName;
    }

    public void RefreshNumberLabels()
    {
        for (int i = 0; i < NumberLabels.Length; i++)
            NumberLabels[i].text = CurrentNumber;
    }

    private void ClearAllLabels()
    {
        foreach (Text lbl in NumberLabels)
        {
            lbl.text = string.Empty;
        }

        foreach (Text lbl in NameLabels)
        {
            lbl.text = string.Empty;
        }
    }

    public void InitForma()
    {

        // One saved forma id applies to every character, defaulting to 0. It indexes each
        // character's FormaMaterials, so it must be valid for all of them.
        int playerFormaId = PlayerPrefs.GetInt("SelectedFormaId", 0);

        foreach (MenuCharacter character in MainGameManager.MenuUIManager.PanelCharacterSelect.CharPrefabs)
        {

            character.BodyMesh.material = character.FormaMaterials[playerFormaId];

            // The name and number are stored per character Id, for example key "FormaName" + 3. A
            // missing key gives an empty string.
            string playerFormaName = PlayerPrefs.GetString("FormaName" + character.Id, string.Empty);
            string playerFormaNumber = PlayerPrefs.GetString("FormaNumber" + character.Id, string.Empty);

            character.SetFormaNumber(playerFormaNumber);
            character.SetFormaName(playerFormaName);
        }

    }

    /// <summary>
    /// Pairs FormaProperties[i] with FormaPriceData[i] by index, so the price data needs at least
    /// as many entries.
    /// </summary>
    public void SetFormaList()
    {
        for (int i = 0; i < FormaProperties.Length; i++)
        {
            FormaProperties[i].Initialize(MainGameManager.MenuUIManager, WebConnection.Instance.FormaPriceData[i]);
        }
    }


    /// <summary>
    /// TempFormaId must already hold a valid index into FormaProperties.
    /// </summary>
    public void PurchaseForma()
    {
        FormaProperties[TempFormaId].Purchase();
    }

    public void SelectForma()
    {
        FormaProperties[TempFormaId].Select();
    }


}
