/*
 * Turns menu input into state changes on the MainGameManager. Button handlers play a click sound
 * through WebConnection's SoundManager, then call SetStateTo, and Update maps the Escape key to a
 * parent state. Mode buttons only start an animation and record a GameType on WebConnection;
 * ButtonPlay later reads that GameType to choose which pair of scenes to load. Initialize must run
 * before Update or any handler that uses the WebConnection property, which stays null until then.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MenuButtonEvents : MonoBehaviour
{
    #region Public Variable
    /// <summary>
    /// Set by Initialize. Its currentState and PrevMenuState drive the Escape mapping and the skill
    /// shop's return path.
    /// </summary>
    public MainGameManager GameManager;
    /// <summary>
    /// Not assigned by Initialize. It supplies the animation coroutines started by the mode,
    /// profile and side-panel buttons.
    /// </summary>
    public AnimationMethods AnimationMethods;
    #endregion

    #region Private Variable

    /// <summary>
    /// Cached from WebConnection.Instance in Initialize. Some handlers below read
    /// WebConnection.Instance directly instead.
    /// </summary>
    public WebConnection WebConnection { get; set; }
    #endregion

    #region Public Method
    public void Initialize(MainGameManager manager)
    {
        GameManager = manager;
        WebConnection = WebConnection.Instance;
    }

    /// <summary>
    /// Acts only on the frame Escape goes down. The click sound plays before the switch, so it is
    /// heard even for states with no case, such as ExitPopup, where nothing else happens.
    /// </summary>
    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
            return;

        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        switch (GameManager.currentState)
        {
            // Escape on the main menu opens the exit confirmation instead of quitting directly.
            case MenuStates.MainMenu:
                GameManager.SetStateTo(MenuStates.ExitPopup);
                break;

            case MenuStates.Settings:
            case MenuStates.CharacterSelect:
            case MenuStates.Profile:
            case MenuStates.BallChests:
            case MenuStates.CupMode:
            case MenuStates.FBRanking:
                GameManager.SetStateTo(MenuStates.MainMenu);
                break;

            // Sub-panels of customization step back to Customization. Repeated presses walk up the
            // chain: ChangeName → Customization → CharacterSelect → MainMenu.
            case MenuStates.ChangeName:
            case MenuStates.ChangeNumber:
            case MenuStates.UnlockForma:
                GameManager.SetStateTo(MenuStates.Customization);
                break;

            case MenuStates.Customization:
                GameManager.SetStateTo(MenuStates.CharacterSelect);
                break;

            // These return to the state that ButtonEnterShop saved in PrevMenuState before it
            // opened the shop.
            case MenuStates.SkillShop:
            case MenuStates.NotEnoughCard:
                GameManager.SetStateTo(GameManager.PrevMenuState);
                break;

            // These overlays are closed directly and currentState is assigned without SetStateTo,
            // so the panel underneath is left as it is rather than reopened.
            case MenuStates.BallGainInfo:
                GameManager.MenuUIManager.PanelBallChests.GainInfoPanel.Close();
                GameManager.currentState = MenuStates.BallChests;
                break;
                
            case MenuStates.Credits:
                GameManager.MenuUIManager.PanelCredits.Close();
                GameManager.currentState = MenuStates.Settings;
                break;
        }
    }
    #endregion

    #region Button Events

    public void ButtonSettings()
    {
        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.Settings);
    }

    public void ButtonMainMenu()
    {
        // Uses the Cancel sound instead of OtherButtons to mark backward navigation.
        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.Cancel);

        GameManager.SetStateTo(MenuStates.MainMenu);
    }

    public void ButtonLeaderboard()
    {
        // Plays no menu sound. Shows the leaderboard of whichever social platform Unity's Social
        // API is using.
        Social.ShowLeaderboardUI();
    }

    public void ButtonCharacterSelection()
    {
        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.CharacterSelect);
    }

    public void ButtonFormaSelection()
    {
        // The customization choice is committed before returning to character select.
        this.GameManager.MenuUIManager.PanelCustomize.SelectForma();
        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.CharacterSelect);
    }

    public void ButtonCharSelectionBack()
    {
        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.MainMenu);
    }

    /// <summary>
    /// The animation coroutine runs over later frames, but GameType is set at once. On first login
    /// the choice is overridden with Training, so the next ButtonPlay loads the training scenes
    /// whatever mode was pressed.
    /// </summary>
    public void ButtonRunToGoal()
    {
        StartCoroutine(AnimationMethods.PlayRunToGoal());
        WebConnection.GameType = GameType.RunToGoal;
        if (WebConnection.FirstLogin)
            WebConnection.GameType = GameType.Training;
    }


    /// <summary>
    /// OpenLoading closes every menu first. The character choice is then committed, and the
    /// GameType set by a mode button picks the loader coroutine.
    /// </summary>
    public void ButtonPlay()
    {
        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.Play);
        GameManager.MenuUIManager.OpenLoading();
        GameManager.MenuUIManager.PanelCharacterSelect.OnSelectCharacter();

        switch (WebConnection.GameType)
        {
            case GameType.RunToGoal:
                StartCoroutine(LoadRunToGoal());
                break;
            case GameType.TimeAttack:
                StartCoroutine(LoadSceneTimeAttack());
                break;
            // Cup mode loads the same scenes as RunToGoal. The two modes differ only in
            // WebConnection.GameType.
            case GameType.CupMode:
                StartCoroutine(LoadCupMode());
                Debug.Log("Kupa modu");
                break;
            case GameType.Training:
                StartCoroutine(LoadTraining());
                break;
        }
    }

    /// <summary>
    /// Each loader replaces the current scenes with the shared scnMainInGame, then adds the mode's
    /// own scene on top of it with an additive async load and yields until that load finishes.
    /// </summary>
    private System.Collections.IEnumerator LoadRunToGoal()
    {
        Application.LoadLevel("scnMainInGame");
        AsyncOperation asyncLoadLevel = Application.LoadLevelAdditiveAsync("scnRunToGoal");
        yield return asyncLoadLevel;
    }

    private System.Collections.IEnumerator LoadCupMode()
    {
        Application.LoadLevel("scnMainInGame");
        AsyncOperation asyncLoadLevel = Application.LoadLevelAdditiveAsync("scnRunToGoal");
        yield return asyncLoadLevel;
    }

    private System.Collections.IEnumerator LoadTraining()
    {
        // Training always uses character index 0, whatever the player selected.
        GameManager.MenuUIManager.PanelCharacterSelect.SetCharacter(0);
        Application.LoadLevel("scnMainInGame");
        AsyncOperation asyncLoadLevel = Application.LoadLevelAdditiveAsync("scnTraining");
        yield return asyncLoadLevel;
    }

    public void ButtonTimeAttack()
    {
        StartCoroutine(AnimationMethods.PlayTimeAttack());
        WebConnection.GameType = GameType.TimeAttack;
        if (WebConnection.FirstLogin)
            WebConnection.GameType = GameType.Training;
    }

    public void ButtonCupMode()
    {
        StartCoroutine(AnimationMethods.PlayTakeTheCup());
        WebConnection.GameType = GameType.CupMode;
        if (WebConnection.FirstLogin)
            WebConnection.GameType = GameType.Training;
    }

    public void ButtonCupModeNext()
    {
        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.CharacterSelect);
    }

    public void ButtonBallChest()
    {
        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.BallChests);
    }

    /// <summary>
    /// Skips mode selection and ButtonPlay. StartCoroutine runs LoadTraining up to its first yield
    /// right away, so the scene loads are already issued when GameType is set on the next line.
    /// </summary>
    public void ButtonTraining()
    {
        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
        GameManager.MenuUIManager.OpenLoading();
        StartCoroutine(LoadTraining());
        WebConnection.Instance.GameType = GameType.Training;
    }

    private System.Collections.IEnumerator LoadSceneTimeAttack()
    {
        Application.LoadLevel("scnMainInGame");
        AsyncOperation asyncLoadLevel = Application.LoadLevelAdditiveAsync("scnTimeAttack");
        yield return asyncLoadLevel;
    }

    public void ButtonProfile()
    {
        StartCoroutine(AnimationMethods.PlayProfile());
    }

    /// <summary>
    /// Stores the current state before entering the shop, so ButtonSkillShopBack and Escape return
    /// to the screen the shop was opened from.
    /// </summary>
    public void ButtonEnterShop()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.PrevMenuState = GameManager.currentState;
        GameManager.SetStateTo(MenuStates.SkillShop);
    }

    public void ButtonSkillShopBack()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
        GameManager.SetStateTo(GameManager.PrevMenuState);
    }

    public void ButtonChangeNamePanel()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.ChangeName);
    }

    public void ButtonChangeNumberPanel()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.ChangeNumber);
    }

    public void ButtonChangeNumberBack()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.Customization);
    }

    public void ButtonChangeNameBack()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.Customization);
    }

    public void ButtonCustomization()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        GameManager.SetStateTo(MenuStates.Customization);
    }

    public void ButtonSidePanel()
    {
        AnimationMethods.PlaySidePanel();
    }

    public void ButtonFBRanking()
    {
        GameManager.SetStateTo(MenuStates.FBRanking);
    }

    #endregion

    #region Button Events(Settings)
    /// <summary>
    /// Subscribes ChangeFBText to the login event, then initializes the Facebook manager. Because
    /// += is used, each press adds one more handler.
    /// </summary>
    public void ButtonSettingsFBConnect()
    {
        FacebookManager.Instance.OnLoginFaceBook += GameManager.MenuUIManager.PanelSettings.ChangeFBText;
        FacebookManager.Instance.Initialize();
    }

    /// <summary>
    /// This and the following follow buttons open external pages through Application.OpenURL after
    /// the click sound. Some use app-specific link schemes, others plain web links.
    /// </summary>
    public void ButtonSoccerClashWeb()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        Application.OpenURL("http://www.goalrush-game.example");
    }

    public void ButtonFollowFB()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        Application.OpenURL("fb://page/YOUR_FACEBOOK_PAGE_ID");
    }

    public void ButtonFollowTwitter()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        Application.OpenURL("twitter://user?user_id=YOUR_TWITTER_USER_ID");
    }

    public void ButtonFollowInstagram()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        Application.OpenURL("instagram://user?username=goalrush_game");
    }

    public void ButtonFollowYoutube()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);

        Application.OpenURL("https://youtube.com/user/goalrush_game");
    }

    #endregion
}
