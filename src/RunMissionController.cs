/*
 * Checks the five run missions against the targets in the ingame manager's current run mission.
 * Initialize stores the manager, hooks the character and goal-manager events, and may spawn the
 * marked-goal marker. Each hooked event runs a Completed check and raises the matching success or
 * fail event for the UI. On success it writes the flag into the mode's RunCheckMission and asks
 * the mode to recount. Effort and goal have no hook here and are driven from outside through
 * IsEffortMission and IsGoalMission.
 */
using UnityEngine;
using System;

public class RunMissionController : MonoBehaviour
{
    private IngameManager mIngameManager;

    /// <summary>
    /// The success and fail events carry no data and are raised only when something has subscribed.
    /// </summary>
    public event Action OnMissionGoal;

    public event Action OnMissionDribble;

    public event Action OnMissionTrophy;

    public event Action OnMissionEffort;

    public event Action OnMissionMarkedGoal;

    public event Action OnFailGoal;

    public event Action OnFailDribble;

    public event Action OnFailTrophy;

    public event Action OnFailEffort;

    public event Action OnFailMarkedGoal;

    public GameObject MarkedGoalPrefab;

    public GameObject MarkedGoalObject
    {
        get;
        set;
    }

    /// <summary>
    /// Casts the manager's current game mode, so this controller must run under a RunToGoalMode or
    /// the cast throws.
    /// </summary>
    public RunToGoalMode RunToGoalMode
    {
        get { return (RunToGoalMode)mIngameManager.CurrentGameMode; }
    }

    /// <summary>
    /// Must run before any handler or check, since they all read mIngameManager.
    /// </summary>
    public void Initialize(IngameManager ingameManager)
    {
        mIngameManager = ingameManager;

        SubscriptionMissionEvents();


        // A negative MarkedGoal target turns that mission off, so no marker is spawned. The marker
        // sits at x = 120 with z drawn from -40 to 39, since the int Range excludes its upper
        // bound. The minimap gets the same x and z.
        if (mIngameManager.CurrentRunMission.MarkedGoal >= 0)
        {
            int random = UnityEngine.Random.Range(-40, 40);
            MarkedGoalObject = Instantiate(MarkedGoalPrefab, new Vector3(120, 0, random), Quaternion.identity);
            mIngameManager.IngameUIManager.MiniMap.SetMarkedGoalPosition(MarkedGoalObject.transform.position.x, MarkedGoalObject.transform.position.z);
        }
    }

    /// <summary>
    /// Moves the existing marker to a new random z in the same band at x = 120 and updates the
    /// minimap. It needs the marker spawned by Initialize.
    /// </summary>
    public void RePositionMarkedObject()
    {
        int random = UnityEngine.Random.Range(-40, 40);
        MarkedGoalObject.transform.position = new Vector3(120, 0f, random);
        mIngameManager.IngameUIManager.MiniMap.SetMarkedGoalPosition(MarkedGoalObject.transform.position.x, MarkedGoalObject.transform.position.z);
    }

    private void SubscriptionMissionEvents()
    {
        mIngameManager.CharacterManager.GoalManager.OnMarkedGoal += IsMarkedGoalMission;
        mIngameManager.CharacterManager.OnDribblePast += IsDribblePastMission;
        mIngameManager.CharacterManager.PlayerMovement.OnPickup += IsTrophyMission;

    }

    /// <summary>
    /// On each pickup the trophy flag is written only on success, and this handler never clears it.
    /// </summary>
    void IsTrophyMission(PickupProperties obj)
    {
        var isSuccess = TrophyMissionCompleted();
        if (isSuccess)
        {
            if (OnMissionTrophy != null)
            {
                OnMissionTrophy();
            }

            this.RunToGoalMode.RunCheckMission.IsTrophy = isSuccess;
            this.RunToGoalMode.UpdateMissionComplete();
        }
        else
        {
            if (OnFailTrophy != null)
            {
                OnFailTrophy();
            }
        }
    }

    public void IsEffortMission()
    {
        // Unlike the hooked missions, the effort flag is written on both outcomes, so a later poll
        // can clear it again.
        var isSuccess = EffortMissionCompleted();
        this.RunToGoalMode.RunCheckMission.IsEffort = isSuccess;
        if (isSuccess)
        {
            if (OnMissionEffort != null)
            {
                OnMissionEffort();
            }
            this.RunToGoalMode.UpdateMissionComplete();
        }
        else
        {
            if (OnFailEffort != null)
            {
                OnFailEffort();
            }
        }
    }

    public bool EffortMissionCompleted()
    {
        var isSuccess = false;

        var currentEffort = mIngameManager.CharacterManager.EfforController.CurrentEffort;
        var startedEffort = mIngameManager.CharacterManager.EfforController.StartedEffort;

        // Effort left as a percentage of the starting effort: 45 left of 60 started gives 75,
        // which passes a target of 70.
        var effortLeftPercent = (100 * currentEffort) / startedEffort;

        // A negative target means the mission is off, and it then never succeeds.
        if (effortLeftPercent >= mIngameManager.CurrentRunMission.Effort && mIngameManager.CurrentRunMission.Effort >= 0)
        {
            isSuccess = true;
        }

        return isSuccess;
    }

    public bool TrophyMissionCompleted()
    {
        var isSuccess = false;
        var trophyCount = mIngameManager.CharacterManager.TrophyCount;
        if (trophyCount >= mIngameManager.CurrentRunMission.Trophy && mIngameManager.CurrentRunMission.Trophy >= 0)
        {
            isSuccess = true;
        }

        return isSuccess;
    }

    /// <summary>
    /// The int argument is ignored; the count is read from the character manager instead.
    /// </summary>
    void IsDribblePastMission(int obj)
    {
        var isSuccess = DribblePastMissionCompleted();
        if (isSuccess)
        {
            if (OnMissionDribble != null)
            {
                OnMissionDribble();
            }
            this.RunToGoalMode.UpdateMissionComplete();
        }
        else
        {
            if (OnFailDribble != null)
            {
                OnFailDribble();
            }
        }

        // The flag is written after the events fire, on both outcomes, so a handler raised above
        // still sees the previous value.
        this.RunToGoalMode.RunCheckMission.IsDribblePast = isSuccess;

        Debug.Log("IsDribblePastMission " + isSuccess);
    }

    public bool DribblePastMissionCompleted()
    {
        var isSuccess = false;
        var dribbleCount = mIngameManager.CharacterManager.DribblePastCount;
        // Dribble past is a ceiling rather than a floor: with a target of 2, counts 0 through 2
        // pass and the third dribble past fails.
        if (dribbleCount <= mIngameManager.CurrentRunMission.DribblePast && mIngameManager.CurrentRunMission.DribblePast >= 0)
        {
            isSuccess = true;
        }

        return isSuccess;
    }

    public void IsGoalMission(bool isGoal)
    {
        // A false argument does nothing: no check, no event and no flag change.
        if (isGoal)
        {
            var isSuccess = GoalMissionCompleted();
            if (isSuccess)
            {
                if (OnMissionGoal != null)
                {
                    OnMissionGoal();
                }

                this.RunToGoalMode.RunCheckMission.IsGoal = isSuccess;
                this.RunToGoalMode.UpdateMissionComplete();
            }
            else
            {
                if (OnFailGoal != null)
                {
                    OnFailGoal();
                }
            }
        }
    }

    public bool GoalMissionCompleted()
    {
        var isSuccess = false;
        var goalCount = mIngameManager.CharacterManager.GoalManager.GoalCount;
        // Passes once the goal count reaches the target; with a target of 2 it fails at 1 goal and
        // passes at 2.
        if (goalCount >= mIngameManager.CurrentRunMission.Goal && mIngameManager.CurrentRunMission.Goal >= 0)
        {
            isSuccess = true;
        }

        return isSuccess;
    }

    public void IsMarkedGoalMission()
    {
        // The marker is moved on every marked-goal event, before the count is checked.
        RePositionMarkedObject();

        var isSuccess = MarkedGoalMissionCompleted();
        if (isSuccess)
        {
            if (OnMissionMarkedGoal != null)
            {
                OnMissionMarkedGoal();
            }

            this.RunToGoalMode.RunCheckMission.IsMarkedGoal = isSuccess;
            this.RunToGoalMode.UpdateMissionComplete();
        }
        else
        {
            if (OnFailMarkedGoal != null)
            {
                OnFailMarkedGoal();
            }
        }
    }

    public bool MarkedGoalMissionCompleted()
    {
        var isSuccess = false;
        var markedGoalCount = mIngameManager.CharacterManager.GoalManager.MarkedGoalCount;
        if (markedGoalCount >= mIngameManager.CurrentRunMission.MarkedGoal && mIngameManager.CurrentRunMission.MarkedGoal >= 0)
        {
            isSuccess = true;
        }

        return isSuccess;
    }

    public void OnDestroy()
    {
        // The null checks let a controller that was never initialized be destroyed. The dribble
        // hook is removed whenever CharacterManager exists.
        if (mIngameManager != null && mIngameManager.CharacterManager != null)
        {
            if (mIngameManager.CharacterManager.GoalManager != null)
                mIngameManager.CharacterManager.GoalManager.OnMarkedGoal -= IsMarkedGoalMission;

            mIngameManager.CharacterManager.OnDribblePast -= IsDribblePastMission;

            if (mIngameManager.CharacterManager.PlayerMovement != null)
                mIngameManager.CharacterManager.PlayerMovement.OnPickup -= IsTrophyMission;
        }
    }
}
