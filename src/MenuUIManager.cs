/*
 * Holds references to every menu panel and offers one Open method per menu screen. Full-screen
 * openers call CloseAllMenus first, so only the target screen shows, plus the player-properties
 * strip where it is reopened. Popup openers (not-enough-card, change name, change number, exit,
 * credits, forma unlock) open on top without closing anything. Initialize stores the game manager,
 * hands itself to the child panels it initializes, and caches Animation components from the
 * animated buttons and panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuUIManager : MonoBehaviour
{
    #region Public Variable
    public MainGameManager GameManager;
    public AnimationMethods AnimationMethods;

    public PanelMain PanelMain;
    public PanelSettings PanelSettings;
    public PanelCharacterSelection PanelCharacterSelect;
    public PanelNotEnoughCard PanelNotEnoughCard;
    public CharacterCustomization PanelCustomize;
    public SkillCardShop PanelSkillCardShop;
    public PanelMenuUnlock PanelMenuUnlock;
    public PanelExitGame PanelExitGame;
    public PanelBallChests PanelBallChests;
    public PanelCupMode PanelCupMode;
    public MenuPlayerProperties MenuPlayerProperties;
    public BlinkEyes BlinkEyes;
    public PhotoFlash PhotoFlash;
    public PanelShare PanelShare;
    public PanelProfile PanelProfile;
    public PanelCredits PanelCredits;
    public PanelName PanelName;
    public PanelRankings PanelRankings;
    public CanvasGroup PanelMainCanvas;
    public CanvasGroup PanelLogo;
    public LoadingTips PanelLoading;
    public CanvasGroup PanelChangeName;
    public CanvasGroup PanelChangeNumber;

    [Header("Animation Buttons", order = 10)]
    public RectTransform ButtonRunToGoal;
    public RectTransform ButtonTimeAttack;
    public RectTransform ButtonTakeTheCup;
    public RectTransform ButtonProfile;

    public RectTransform SidePanel;
    public GameObject ButtonPurchaseGo;
    public GameObject ButtonFormaSelectionOk;

    /// <summary>
    /// Set in Initialize. PanelFormaUnlock reads WebConnection.Instance directly instead.
    /// </summary>
    public WebConnection WebConnection { get; private set; }

    /// <summary>
    /// Filled in Initialize with GetComponent on the matching button, side panel or loading panel.
    /// Each stays null if that object has no Animation component.
    /// </summary>
    internal Animation AnimRunToGoal;
    internal Animation AnimTimeAttack;
    internal Animation AnimTakeTheCup;
    internal Animation AnimProfile;
    internal Animation AnimSidePanel;
    internal Animation AnimLoading;

    #endregion

    #region Public Methods
    /// <summary>
    /// GameManager and WebConnection are set before the child panels are initialized with this
    /// manager.
    /// </summary>
    public void Initialize(MainGameManager gameManager)
    {
        GameManager = gameManager;
        WebConnection = WebConnection.Instance;

        PanelCustomize.InitPlayerCostume();
        PanelName.Initialize(this);
        PanelExitGame.Initialize(this);
        MenuPlayerProperties.Initialize(this);
        PanelProfile.Initialize(this);
        PanelCredits.Initialize(this);
        PanelRankings.Initialize(this);

        AnimRunToGoal = ButtonRunToGoal.GetComponent<Animation>();
        AnimTimeAttack = ButtonTimeAttack.GetComponent<Animation>();
        AnimTakeTheCup = ButtonTakeTheCup.GetComponent<Animation>();
        AnimProfile = ButtonProfile.GetComponent<Animation>();
        AnimSidePanel = SidePanel.GetComponent<Animation>();
        AnimLoading = PanelLoading.GetComponent<Animation>();
    }

    #endregion

    #region Open&Close Region
    /// <summary>
    /// Hides every screen, stops the eye blinking and photo flash, and closes PanelName's
    /// CanvasGroup through the static Extensions.Close. A panel left off this list stays visible
    /// when another full-screen menu opens.
    /// </summary>
    private void CloseAllMenus()
    {
        PanelMainCanvas.Close();
        PanelSettings.Close();
        PanelCharacterSelect.Close();
        PanelLogo.Close();
        PanelLoading.Close();
        PanelNotEnoughCard.Close();
        PanelCustomize.Close();
        PanelSkillCardShop.Close();
        PanelChangeName.Close();
        PanelChangeNumber.Close();
        PanelExitGame.Close();
        PanelBallChests.Close();
        PanelCupMode.Close();
        PanelMenuUnlock.Close();
        MenuPlayerProperties.Close();
        BlinkEyes.StopBlinkingEyes();
        PhotoFlash.StopFlash();
        PanelShare.Close();
        PanelProfile.Close();
        PanelCredits.Close();
        PanelRankings.Close();
        Extensions.Close(PanelName.CanvasGroup);
    }

    /// <summary>
    /// Restarts the blinking and flash that CloseAllMenus stopped. Hides the 3D character and
    /// starts the main-menu intro animation.
    /// </summary>
    public void OpenMainMenu()
    {
        CloseAllMenus();
        PanelMainCanvas.Open();
        PanelName.Open();

        BlinkEyes.StartBlinkEyes();
        PhotoFlash.StartFlash();
        PanelCharacterSelect.CloseCharacter();
        StartCoroutine(AnimationMethods.PlayMainStart());
    }

    public void OpenProfile()
    {
        CloseAllMenus();

        PanelProfile.Open();

        MenuPlayerProperties.Open();
    }

    public void OpenSettingsMenu()
    {
        CloseAllMenus();
        PanelSettings.Open();
        PanelCharacterSelect.CloseCharacter();

        MenuPlayerProperties.Open();
    }

    public void OpenCharacterSelect(bool isProfileOpen)
    {
        CloseAllMenus();
        // isProfileOpen is passed through unchanged to the character selection panel.
        PanelCharacterSelect.Open(isProfileOpen);

        MenuPlayerProperties.Open();
    }

    public void OpenSkillShop()
    {
        CloseAllMenus();
        // OpenMainMenu is handed to the shop as a callback. The character-selection background
        // renderer is turned on behind the shop.
        PanelSkillCardShop.Open(OpenMainMenu);
        GameManager.PanelCharSelection.BgRenderer.enabled = true;

        MenuPlayerProperties.Open();
    }

    public void OpenLogo()
    {
        CloseAllMenus();
        PanelLogo.Open();
    }

    public void OpenCustomization()
    {
        CloseAllMenus();
        PanelCharacterSelect.OpenCharacter();
        MenuPlayerProperties.Open();
        PanelCustomize.Open();
    }

    /// <summary>
    /// Opens over the current screen. The caller's callback is forwarded with the flag true.
    /// </summary>
    public void OpenNotEnoughCard(System.Action onShopCloseButton)
    {
        PanelNotEnoughCard.Open(onShopCloseButton, true);
    }

    public void OpenChangeName()
    {
        PanelChangeName.Open();
    }

    public void OpenChangeNumber()
    {
        PanelChangeNumber.Open();
    }

    /// <summary>
    /// Closes every menu first, so during ButtonPlay only the loading panel stays visible.
    /// </summary>
    public void OpenLoading()
    {
        CloseAllMenus();
        PanelLoading.Open();
    }

    public void OpenExitPopup()
    {
        PanelExitGame.Open();
    }

    public void OpenBallChests()
    {
        CloseAllMenus();
        PanelBallChests.Open();
        MenuPlayerProperties.Open();
    }

    public void OpenPanelCupMode()
    {
        CloseAllMenus();
        PanelCupMode.Open();
        MenuPlayerProperties.Open();
    }

    /// <summary>
    /// Switches to UnlockForma before showing the popup, so Escape while it is open goes back to
    /// Customization through MenuButtonEvents.Update. The cost and formaKey go to PanelMenuUnlock,
    /// which formats its text from them.
    /// </summary>
    public void PanelFormaUnlock(int cost, System.Action onClickApply, System.Action onClickCancel, string formaKey)
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
        GameManager.SetStateTo(MenuStates.UnlockForma);
        PanelMenuUnlock.Open(cost, onClickApply, onClickCancel, formaKey);
    }
    
    public void OpenPanelCredits()
    {
        PanelCredits.Open();
    }
    #endregion
}
