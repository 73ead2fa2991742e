/*
 * Drives the end-of-game panel. Initialize must run first, because it stores the CharacterManager
 * that every other method reads. It also hooks Finish to PlayGame.OnFinishGame, and in time attack
 * to the effort controller's OnEffortOver as well, and it wires the single button to the next-cup
 * or the new-game handler. Finish then shows the panel and halts the player, the enemies and the
 * effort. OnDestroy removes the same subscriptions under the same game-type condition, and
 * SetBallTo fills the ball icons and text from a result passed in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FinishGame : FootballBehaviour
{
    [HideInInspector]
    public CharacterManager CharacterManager;
    public PlayGame PlayGame;
    public Image[] BallImages;
    public Sprite SilverBallImage;
    public Sprite EmptyBallImage;
    public Text BallDescText;
    public Text RunToGoalHeader;
    public GameObject BallObject;
    public RunMissionUI RunMissionUI;
    public IngameButton NewGameButton;
    public Text LevelText;
 

    public void Initialize(CharacterManager characterManager)
    {
        this.CharacterManager = characterManager;
        PlayGame.OnFinishGame += Finish;
        string buttonName = null;
        // Cup mode gets the Next action and every other mode gets NewGame; only time attack can
        // also end when effort runs out.
        if (this.CharacterManager.IngameManager.CurrentGameType == GameType.CupMode)
        {
            NewGameButton.Initialize(characterManager.IngameManager.IngameUIManager, OnNextCupClick, true);
            buttonName = Localization.Localize("Next");
        }
        else
        {
            NewGameButton.Initialize(characterManager.IngameManager.IngameUIManager, OnNewGameClick, true);
            
            buttonName = Localization.Localize("NewGame");

            if (this.CharacterManager.IngameManager.CurrentGameType == GameType.TimeAttack)
            {
                this.CharacterManager.EfforController.OnEffortOver += Finish;
            }

        }
        NewGameButton.GetComponentInChildren<Text>().text = buttonName;

    }


    private void OnDestroy()
    {
         // Each unsubscribe is null-guarded because OnDestroy can run even if Initialize never set
         // CharacterManager.
         if (PlayGame!=null)
            PlayGame.OnFinishGame -= Finish;

        if (CharacterManager != null && CharacterManager.IngameManager != null
            && CharacterManager.IngameManager.CurrentGameType == GameType.TimeAttack&&CharacterManager.EfforController!=null)
            CharacterManager.EfforController.OnEffortOver -= Finish;
      
    }

    private void Finish()
    {

        CharacterManager.IngameManager.IngameUIManager.OpenPanel(InGamePanels.FinishGame, null);
        CharacterManager.IngameManager.WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.GAME_OVER);
        CharacterManager.PlayerMovement.StartGame = false;
        // force re-enters Idle even when it is already the current state, so its Enter fires the
        // Idle trigger again.
        CharacterManager.PlayerMovement.PlayerStateMachine.ChangeState(PlayerState.Idle, true);
        CharacterManager.IngameManager.EnemySpawn.AllPassiveMode();
        CharacterManager.EfforController.EfforStop();
    }

    public void SetBallTo(bool isOpen,int chestCount)
    {
        BallObject.SetActive(true);

        if (isOpen)
        {
            SetBallToggleTo(true);
            // The localized success text is a format string, and chestCount fills its placeholder.
            BallDescText.text = string.Format(Localization.Localize("BallActiveSuccess"), chestCount);
        }
        else
        {
            SetBallToggleTo(false);
            BallDescText.text = Localization.Localize("BallActiveFail");

        }
    }

    private void SetBallToggleTo(bool isActive)
    {
        foreach (var t in BallImages)
        {
            // All ball images switch together to either the silver or the empty sprite.
            t.sprite = isActive ? SilverBallImage : EmptyBallImage;
        }
    }

    public void OnNewGameClick()
    {
        CharacterManager.IngameManager.WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
        CharacterManager.IngameManager.CurrentGameMode.RestartGame();

    }
    public void OnNextCupClick()
    {
        CharacterManager.IngameManager.WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
        CharacterManager.IngameManager.IngameUIManager.PanelCupMode.Open();

    }
    public void OnNextTeamCupMode()
    {
        CharacterManager.IngameManager.CurrentGameMode.RestartGame();
    }
    public void LevelUpAnim()
    {
        // Shows CharacterLevel minus one, e.g. level 5 is shown as 4.
        CharacterManager.FinishGame.LevelText.text = (WebConnection.Instance.CharacterLevel - 1).ToString();
        WebConnection.Instance.SoundManager.PlayFanSound(FanSoundTypes.RUN_TO_GOAL_WIN);
    }
    public void LevelUpFailAnim()
    {
        WebConnection.Instance.SoundManager.PlayFanSound(FanSoundTypes.RUN_TO_GOAL_LOSE);
    }



}
