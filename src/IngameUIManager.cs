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

    /// <summary>The panels OpenPanel switches between, in InGamePanels order.</summary>
    public GameObject[] Panels;
    public RunMissionUI StartMissions;
    public RunMissionUI PauseMissions;
    public IngameButton MenuButton;

    /// <summary>
    /// Starts the UI parts nothing else starts, shows the mode's canvas and the HUD, and in Run to
    /// Goal lists the level's missions.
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

    public void OpenBlackScreen()
    {
    }

    public void OpenCardPanel()
    {
    }

    public void OpenPanel(InGamePanels panel, Action onClose = null)
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(i == (int)panel);
        }
        StartMissions.gameObject.SetActive(false);
    }

    public void OpenUnlockCardPanel(int skillCost, int trophyCost, Action<CardProperty> onApply, CardProperty card)
    {
    }

    public void RefreshFeedbackLabel(bool isTrick)
    {
    }

    public void ShowFeedbackLabelOnTopSide(string text)
    {
    }
}
