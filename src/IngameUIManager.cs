using System;
using UnityEngine;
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

    public void Initialize(IngameManager ingameManager, GameType gameType)
    {
    }

    public void OpenBlackScreen()
    {
    }

    public void OpenCardPanel()
    {
    }

    public void OpenPanel(InGamePanels panel, Action onClose = null)
    {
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
