using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Root of the match's UI: its panels and HUD.
/// </summary>
public class IngameUIManager : MonoBehaviour
{
    public IngameManager IngameManager;
    public CharacterManager CharacterManager;
    public BoostEffect BoostEffect;
    public GameObject BoostSignImage;
    public ButtonBoost ButtonBoost;
    public CanvasGroup CupModeCanvas;
    public CanvasGroup RunGoalCanvas;
    public CanvasGroup TimeAttackCanvas;
    public EffortController EfforController;
    public Button EffortButton;
    public Text EffortCupModeText;
    public Text EffortRunModeText;
    public Text GainSkillPointText;
    public Text GoalCountCupModeText;
    public Text GoalCountText;
    public Text GoalText;
    public Text SkillCountRunModeText;
    public Text TrophyRunModeText;
    public GameObject FinishPanel;
    public FlashBack FlashBack;
    public MenuPlayerProperties MenuPlayerProperties;
    public MiniMap MiniMap;
    public Color MissionFailColor;
    public Color MissionSuccessColor;
    public PanelCupMode PanelCupMode;
    public PanelRedAlert PanelRedAlert;
    public PanelSettings PanelSettings;
    public PanelTournamentComplete PanelTournamentComplete;
    public PanelTutorial PanelTutorial;
    public ShowFeedBackLabel ShowFeedBackLabel;
    public TimeMissionSystem TimeMissionSystem;

    /// <summary>The panels OpenPanel switches between, in InGamePanels order.</summary>
    public GameObject[] Panels;
    public RunMissionUI StartMissions;
    public RunMissionUI PauseMissions;
    public IngameButton MenuButton;
    public PanelMenuUnlock PanelUnlockCard;

    /// <summary>What closing the open panel leads to (OpenPanel's onClose).</summary>
    private Action mOnPanelClose;

    /// <summary>
    /// Starts the UI parts nothing else starts, shows the mode's canvas and the HUD, and in Run to
    /// Goal lists the level's missions, in Time Attack the time missions.
    /// </summary>
    public void Initialize(IngameManager ingameManager, GameType gameType)
    {
        IngameManager = ingameManager;
        CharacterManager = ingameManager.CharacterManager;
        MiniMap.Initialize(CharacterManager);
        ShowFeedBackLabel.Initialize(this);
        PanelRedAlert.Initialize(this);
        MenuPlayerProperties.Initialize(this);
        ButtonBoost.Initialize(CharacterManager);
        PanelTutorial.Initialize(this);
        MenuButton.Initialize(this, OpenMenu, true);

        SetCanvas(RunGoalCanvas, gameType == GameType.RunToGoal);
        SetCanvas(TimeAttackCanvas, gameType == GameType.TimeAttack);
        SetCanvas(CupModeCanvas, gameType == GameType.CupMode);
        OpenPanel(InGamePanels.HUD);

        if (gameType == GameType.RunToGoal)
        {
            StartMissions.Initialize(this, MissionUI.Start);
            PauseMissions.Initialize(this, MissionUI.Pause);
            StartMissions.gameObject.SetActive(true);
        }
        if (gameType == GameType.TimeAttack)
        {
            TimeMissionSystem.Initialize(this);
        }
    }

    private static void SetCanvas(CanvasGroup canvas, bool isOpen)
    {
        if (isOpen)
        {
            canvas.Open();
        }
        else
        {
            canvas.Close();
        }
    }

    /// <summary>Pause button: stops time and shows the missions with their live state.</summary>
    public void Pause()
    {
        Time.timeScale = 0;
        PauseMissions.gameObject.SetActive(true);
    }

    /// <summary>Back to the menu scene.</summary>
    public void OpenMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    /// <summary>Covers the screen, then clears it (the player is put back from the touch line).</summary>
    public void OpenBlackScreen()
    {
        FlashBack.StartGameFadeIn();
    }

    public void OpenCardPanel()
    {
        OpenPanel(InGamePanels.Cards);
    }

    /// <summary>
    /// Shows one panel; onClose is what its close button leads to (the not-enough-cards panel goes
    /// back to the cards). Back on the HUD the match runs again (the cards stopped time).
    /// </summary>
    public void OpenPanel(InGamePanels panel, Action onClose = null)
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(i == (int)panel);
        }
        StartMissions.gameObject.SetActive(false);
        mOnPanelClose = onClose;
        if (panel == InGamePanels.HUD)
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>The close button of the not-enough-cards panel.</summary>
    public void ClosePanel()
    {
        if (mOnPanelClose != null)
        {
            mOnPanelClose();
        }
    }

    /// <summary>Asks to unlock a card for its costs over the cards; applying plays it, cancelling goes back to the cards.</summary>
    public void OpenUnlockCardPanel(int skillCost, int trophyCost, Action<CardProperty> onApply, CardProperty card)
    {
        // The dialog formats its text with one cost: the trophy cost is written in first.
        string text = string.Format(Localization.Localize("CardUnlock"), "{0}", trophyCost);
        PanelUnlockCard.Open(skillCost, () =>
        {
            PanelUnlockCard.Close();
            onApply(card);
        }, PanelUnlockCard.Close, text);
    }

    /// <summary>The dribble's outcome over the HUD.</summary>
    public void RefreshFeedbackLabel(bool isTrick)
    {
        ShowFeedBackLabel.ShowFeedbackLabelOnTopSide(Localization.Localize(isTrick ? "DribbleSuccess" : "DribbleFail"), isTrick);
    }

    /// <summary>The time missions' "mission done" label.</summary>
    public void ShowFeedbackLabelOnTopSide(string text)
    {
        ShowFeedBackLabel.ShowTimeMissionFeedback(text);
    }
}
