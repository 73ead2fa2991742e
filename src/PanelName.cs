/*
 * Asks for a player name until one is stored. Initialize copies the saved name from PlayerPrefs
 * into WebConnection and wires the close button and the input field. Open shows the panel only
 * while that name is empty, and Close writes the field text to both WebConnection and PlayerPrefs
 * before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelName : FootballBehaviour
{
    #region Fields

    public InputField NameField;
    public Button CloseButton;

    #endregion

    #region Properties

    public MenuUIManager MenuUiManager { get; set; }

    #endregion

    #region Initialization

    public void Initialize(MenuUIManager menuUIManager)
    {
        MenuUiManager = menuUIManager;
        MenuUiManager.WebConnection.UserName = PlayerPrefs.GetString("UserName", string.Empty);

        // Listeners are cleared before they are added, so calling Initialize again does not stack
        // duplicate handlers.
        CloseButton.onClick.RemoveAllListeners();
        CloseButton.onClick.AddListener(Close);

        NameField.onEndEdit.RemoveAllListeners();
        NameField.onEndEdit.AddListener(OnEndEdit);
    }

    #endregion

    #region Open&Close

    public void Open()
    {
        if(string.IsNullOrEmpty(MenuUiManager.WebConnection.UserName))
        {
            Extensions.Open(CanvasGroup);
        }
        else
        {
            Extensions.Close(CanvasGroup);
        }
    }

    public void Close()
    {
        MenuUiManager.WebConnection.UserName = NameField.text;
        PlayerPrefs.SetString("UserName", NameField.text);
        PlayerPrefs.Save();
        Extensions.Close(CanvasGroup);
    }

    #endregion

    #region Events

    public void OnEndEdit(string text)
    {
        // The close button is enabled only when editing ends with non-empty text, so an empty name
        // can't be confirmed through it.
        if(text.Length > 0)
        {
            CloseButton.interactable = true;
        }
        else
        {
            CloseButton.interactable = false;
        }
    }

    #endregion
}
