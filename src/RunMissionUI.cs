/*
 * Shows the five run missions as MissionUIItem rows in one of three layouts chosen by Initialize.
 * The start and finish layouts show localized mission sentences built from the current run
 * mission's targets. The pause layout shows the raw target numbers and paints starting colors. It
 * also subscribes to RunMissionController's success and fail events, so each row is recolored as
 * missions pass or fail during play. Clicking the panel resumes time, hides it and returns to the
 * HUD, and OnDestroy removes the subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RunMissionUI : FootballBehaviour, IPointerClickHandler
{
    /// <summary>
    /// The five rows and the level label are assigned in the inspector; LevelText may be left
    /// unassigned.
    /// </summary>
    public MissionUIItem MissionGoal;
    public MissionUIItem MissionEffort;
    public MissionUIItem MissionMarkedGoal;
    public MissionUIItem MissionTrophy;
    public MissionUIItem MissionDribble;
    public Text LevelText;

    /// <summary>
    /// Set by Initialize. Every other method reads mission data through it, so Initialize must run
    /// first.
    /// </summary>
    public IngameUIManager IngameUIManager
    {
        get;
        set;
    }

    public void Initialize(IngameUIManager ingameUIManager, MissionUI missionUI)
    {
        IngameUIManager = ingameUIManager;

        // Any other MissionUI value only stores the manager and leaves the rows unchanged.
        switch (missionUI)
        {
            case MissionUI.Start:
                SetUIMissionsOnStart();
                break;
            case MissionUI.Pause:
                SetUIMissionsOnPause();
                break;
            case MissionUI.Finish:
                SetUIMissionsOnExit();
                break;
        }
    }

    /// <summary>
    /// Passes each row its raw target before the callers set the row text. The level label shows
    /// the current run mission's LevelId and is skipped when unassigned.
    /// </summary>
    public void CommonMissions(int goal, int dribble, int markedGoal, int effort, int trophy)
    {
        MissionDribble.Initialize(dribble);
        MissionEffort.Initialize(effort);
        MissionGoal.Initialize(goal);
        MissionTrophy.Initialize(trophy);
        MissionMarkedGoal.Initialize(markedGoal);

        if (LevelText != null)
        {
            LevelText.text = this.IngameUIManager.IngameManager.CurrentRunMission.LevelId.ToString();
        }
    }

    public void SetUIMissionsOnStart()
    {
        // Targets are read from CurrentRunMission on every call, so a re-initialize after the run
        // mission changes shows the new values.
        var dribble = this.IngameUIManager.IngameManager.CurrentRunMission.DribblePast;
        var effort = this.IngameUIManager.IngameManager.CurrentRunMission.Effort;
        var goal = this.IngameUIManager.IngameManager.CurrentRunMission.Goal;
        var markedGoal = this.IngameUIManager.IngameManager.CurrentRunMission.MarkedGoal;
        var trophy = this.IngameUIManager.IngameManager.CurrentRunMission.Trophy;

        CommonMissions(goal, dribble, markedGoal, effort, trophy);

        // The target is passed as the single format argument to the localized string, so an effort
        // target of 70 is written into the effort sentence.
        string effortLocalized = string.Format(Localization.Localize("RTG_LeastEffort"), effort);
        MissionEffort.UpdateUI(effortLocalized);

        // The dribble text takes no argument and reads the same for every target.
        string dribbleLocalized = Localization.Localize("RTG_WithoutDribble");
        MissionDribble.UpdateUI(dribbleLocalized);

        string goalLocalized = string.Format(Localization.Localize("RTG_LeastGoal"), goal);
        MissionGoal.UpdateUI(goalLocalized);

        // MarkedGoal is formatted as is, including a negative value that turns the mission off.
        string markedGoalLocalized = string.Format(Localization.Localize("RTG_GaolPosition"), markedGoal);
        MissionMarkedGoal.UpdateUI(markedGoalLocalized);

        string trophyLocalized = string.Format(Localization.Localize("RTG_PickupCupe"), trophy);
        MissionTrophy.UpdateUI(trophyLocalized);
    }

    public void SetUIMissionsOnPause()
    {
        var dribble = this.IngameUIManager.IngameManager.CurrentRunMission.DribblePast;
        var effort = this.IngameUIManager.IngameManager.CurrentRunMission.Effort;
        var goal = this.IngameUIManager.IngameManager.CurrentRunMission.Goal;
        var markedGoal = this.IngameUIManager.IngameManager.CurrentRunMission.MarkedGoal;
        var trophy = this.IngameUIManager.IngameManager.CurrentRunMission.Trophy;

        CommonMissions(goal, dribble, markedGoal, effort, trophy);

        // The pause layout shows bare numbers instead of sentences.
        this.MissionEffort.UpdateUI(effort.ToString());
        this.MissionDribble.UpdateUI(dribble.ToString());
        this.MissionGoal.UpdateUI(goal.ToString());
        this.MissionMarkedGoal.UpdateUI(markedGoal.ToString());
        this.MissionTrophy.UpdateUI(trophy.ToString());

        // Each call adds one more handler per event, so running the pause layout twice makes each
        // handler run twice per event. OnDestroy removes one subscription per event.
        this.IngameUIManager.IngameManager.RunMissionController.OnFailDribble += RunMissionController_OnFailDribble;
        this.IngameUIManager.IngameManager.RunMissionController.OnFailEffort += RunMissionController_OnFailEffort;
        this.IngameUIManager.IngameManager.RunMissionController.OnFailGoal += RunMissionController_OnFailGoal;
        this.IngameUIManager.IngameManager.RunMissionController.OnFailMarkedGoal += RunMissionController_OnFailMarkedGoal;
        this.IngameUIManager.IngameManager.RunMissionController.OnFailTrophy += RunMissionController_OnFailTrophy;
        this.IngameUIManager.IngameManager.RunMissionController.OnMissionDribble += RunMissionController_OnMissionDribble;
        this.IngameUIManager.IngameManager.RunMissionController.OnMissionEffort += RunMissionController_OnMissionEffort;
        this.IngameUIManager.IngameManager.RunMissionController.OnMissionGoal += RunMissionController_OnMissionGoal;
        this.IngameUIManager.IngameManager.RunMissionController.OnMissionMarkedGoal += RunMissionController_OnMissionMarkedGoal;
        this.IngameUIManager.IngameManager.RunMissionController.OnMissionTrophy += RunMissionController_OnMissionTrophy;

        // Starting colors before any event: effort and dribble are shown as passing, and goal,
        // marked goal and trophy as failing, until an event repaints them.
        this.MissionEffort.OnUpdateWithEvent(this.IngameUIManager.MissionSuccessColor);
        this.MissionDribble.OnUpdateWithEvent(this.IngameUIManager.MissionSuccessColor);
        this.MissionGoal.OnUpdateWithEvent(this.IngameUIManager.MissionFailColor);
        this.MissionMarkedGoal.OnUpdateWithEvent(this.IngameUIManager.MissionFailColor);
        this.MissionTrophy.OnUpdateWithEvent(this.IngameUIManager.MissionFailColor);
    }

    /// <summary>
    /// Same text as the start layout. The finish flow passes each row's result separately through
    /// UpdateFinishGame before calling Initialize with Finish.
    /// </summary>
    public void SetUIMissionsOnExit()
    {

        var dribble = this.IngameUIManager.IngameManager.CurrentRunMission.DribblePast;
        var effort = this.IngameUIManager.IngameManager.CurrentRunMission.Effort;
        var goal = this.IngameUIManager.IngameManager.CurrentRunMission.Goal;
        var markedGoal = this.IngameUIManager.IngameManager.CurrentRunMission.MarkedGoal;
        var trophy = this.IngameUIManager.IngameManager.CurrentRunMission.Trophy;

        CommonMissions(goal, dribble, markedGoal, effort, trophy);

        string effortLocalized = string.Format(Localization.Localize("RTG_LeastEffort"), effort);
        MissionEffort.UpdateUI(effortLocalized);

        string dribbleLocalized = Localization.Localize("RTG_WithoutDribble");
        MissionDribble.UpdateUI(dribbleLocalized);

        string goalLocalized = string.Format(Localization.Localize("RTG_LeastGoal"), goal);
        MissionGoal.UpdateUI(goalLocalized);

        string markedGoalLocalized = string.Format(Localization.Localize("RTG_GaolPosition"), markedGoal);
        MissionMarkedGoal.UpdateUI(markedGoalLocalized);

        string trophyLocalized = string.Format(Localization.Localize("RTG_PickupCupe"), trophy);
        MissionTrophy.UpdateUI(trophyLocalized);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Restores normal time speed before closing, so gameplay resumes when the HUD opens.
        Time.timeScale = 1;
        this.gameObject.SetActive(false);

        this.IngameUIManager.OpenPanel(InGamePanels.HUD);
    }

    /// <summary>
    /// Each handler below repaints one row with IngameUIManager's success or fail color. They fire
    /// only after the pause layout has subscribed them.
    /// </summary>
    void RunMissionController_OnMissionTrophy()
    {
        Debug.Log("RunMissionController_OnMissionTrophy");
        this.MissionTrophy.OnUpdateWithEvent(this.IngameUIManager.MissionSuccessColor);
    }

    void RunMissionController_OnMissionMarkedGoal()
    {
        this.MissionMarkedGoal.OnUpdateWithEvent(this.IngameUIManager.MissionSuccessColor);
    }

    void RunMissionController_OnMissionGoal()
    {
        this.MissionGoal.OnUpdateWithEvent(this.IngameUIManager.MissionSuccessColor);
    }

    void RunMissionController_OnMissionEffort()
    {
        this.MissionEffort.OnUpdateWithEvent(this.IngameUIManager.MissionSuccessColor);
    }

    void RunMissionController_OnMissionDribble()
    {
        this.MissionDribble.OnUpdateWithEvent(this.IngameUIManager.MissionSuccessColor);
    }

    void RunMissionController_OnFailTrophy()
    {
        this.MissionTrophy.OnUpdateWithEvent(this.IngameUIManager.MissionFailColor);
    }

    void RunMissionController_OnFailMarkedGoal()
    {
        this.MissionMarkedGoal.OnUpdateWithEvent(this.IngameUIManager.MissionFailColor);
    }

    void RunMissionController_OnFailGoal()
    {
        this.MissionGoal.OnUpdateWithEvent(this.IngameUIManager.MissionFailColor);
    }

    void RunMissionController_OnFailEffort()
    {
        this.MissionEffort.OnUpdateWithEvent(this.IngameUIManager.MissionFailColor);
    }

    void RunMissionController_OnFailDribble()
    {
        this.MissionDribble.OnUpdateWithEvent(this.IngameUIManager.MissionFailColor);
    }

    void OnDestroy()
    {
        // The null checks cover a panel destroyed before Initialize ran. Removing a handler that
        // was never added leaves the event unchanged.
        if (this.IngameUIManager != null && this.IngameUIManager.IngameManager != null && this.IngameUIManager.IngameManager.RunMissionController != null)
        {
            this.IngameUIManager.IngameManager.RunMissionController.OnFailDribble -= RunMissionController_OnFailDribble;
            this.IngameUIManager.IngameManager.RunMissionController.OnFailEffort -= RunMissionController_OnFailEffort;
            this.IngameUIManager.IngameManager.RunMissionController.OnFailGoal -= RunMissionController_OnFailGoal;
            this.IngameUIManager.IngameManager.RunMissionController.OnFailMarkedGoal -= RunMissionController_OnFailMarkedGoal;
            this.IngameUIManager.IngameManager.RunMissionController.OnFailTrophy -= RunMissionController_OnFailTrophy;
            this.IngameUIManager.IngameManager.RunMissionController.OnMissionDribble -= RunMissionController_OnMissionDribble;
            this.IngameUIManager.IngameManager.RunMissionController.OnMissionEffort -= RunMissionController_OnMissionEffort;
            this.IngameUIManager.IngameManager.RunMissionController.OnMissionGoal -= RunMissionController_OnMissionGoal;
            this.IngameUIManager.IngameManager.RunMissionController.OnMissionMarkedGoal -= RunMissionController_OnMissionMarkedGoal;
            this.IngameUIManager.IngameManager.RunMissionController.OnMissionTrophy -= RunMissionController_OnMissionTrophy;
        }
    }
}
