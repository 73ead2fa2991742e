/*
 * Drives the menu from one current state. Initialize runs once the game data is in: it logs counts
 * from WebConnection's data and initializes MenuUIManager, MenuButtonEvents and the ball chest
 * panel with this manager. It then enters MainMenu. SetStateTo records the new state and calls the
 * matching opener on MenuUIManager or on a panel. Instance finds the scene's MainGameManager on
 * first access and caches it.
 */
using UnityEngine;

/// <summary>
/// The menu's state machine: each state opens its MenuUIManager screen.
/// </summary>
public class MainGameManager : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// This is filled on the first read of Instance. Unity's overloaded null check treats a
    /// destroyed manager as null, so the next read searches again.
    /// </summary>
    private static MainGameManager mInstance;

    #endregion

    #region Properties

    public MenuUIManager MenuUIManager;
    public MenuButtonEvents MenuButtonEvents;
    public PanelCharacterSelection PanelCharSelection;
    public MenuStates currentState;
    public MenuStates PrevMenuState;

    public static MainGameManager Instance
    {
        // FindObjectOfType returns null when no active MainGameManager exists, and in that case
        // every read repeats the search.
        get { return mInstance != null ? mInstance : (mInstance = FindObjectOfType(typeof(MainGameManager)) as MainGameManager); }
    }

    #endregion

    /// <summary>
    /// Called by WebConnection once the game data is loaded: builds the menu and opens the main menu.
    /// </summary>
    public void Initialize()
    {
        var webConnection = WebConnection.Instance;
        // This reads WebConnection's character, shop and team collections, so all three must be
        // loaded first. If any of them is null, this line throws before any menu is built.
        Debug.Log("Game data loaded: " + webConnection.CharacterItem.Count + " characters, " + webConnection.ShopData.ShopItem.Count + " shop items, " + webConnection.TeamsData.Teams.Count + " teams");

        MenuUIManager.Initialize(this);
        MenuButtonEvents.Initialize(this);
        // These three calls pass this manager to the menu parts before SetStateTo(MainMenu) opens
        // the first screen through MenuUIManager.
        MenuUIManager.PanelBallChests.Initialize(this);
        SetStateTo(MenuStates.MainMenu);
    }

    /// <summary>
    /// Overlay states (exit popup, name and number, credits, rankings) open over the current screen.
    /// UnlockForma and NotEnoughCard are only recorded: their panels open themselves.
    /// </summary>
    public void SetStateTo(MenuStates state)
    {
        // Set before the switch, so openers that read currentState see the new state. A state
        // without a case still becomes current without opening anything.
        currentState = state;
        switch (state)
        {
            case MenuStates.MainMenu:
                MenuUIManager.OpenMainMenu();
                break;
            case MenuStates.Settings:
                MenuUIManager.OpenSettingsMenu();
                break;
            case MenuStates.CharacterSelect:
                MenuUIManager.OpenCharacterSelect(false);
                break;
            case MenuStates.Profile:
                MenuUIManager.OpenProfile();
                break;
            case MenuStates.BallChests:
                MenuUIManager.OpenBallChests();
                break;
            case MenuStates.CupMode:
                MenuUIManager.OpenPanelCupMode();
                break;
            case MenuStates.FBRanking:
                // Rankings and the ball-gain info are opened on their panels directly, not through
                // a MenuUIManager method.
                MenuUIManager.PanelRankings.Open();
                break;
            case MenuStates.ChangeName:
                MenuUIManager.OpenChangeName();
                break;
            case MenuStates.ChangeNumber:
                MenuUIManager.OpenChangeNumber();
                break;
            case MenuStates.Customization:
                MenuUIManager.OpenCustomization();
                break;
            case MenuStates.SkillShop:
                MenuUIManager.OpenSkillShop();
                break;
            case MenuStates.BallGainInfo:
                MenuUIManager.PanelBallChests.GainInfoPanel.Open();
                break;
            case MenuStates.Credits:
                MenuUIManager.OpenPanelCredits();
                break;
            case MenuStates.ExitPopup:
                MenuUIManager.OpenExitPopup();
                break;
            case MenuStates.Loading:
                MenuUIManager.OpenLoading();
                break;
        }
    }
}
