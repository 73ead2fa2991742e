/*
 * Holds one success flag per run mission, set by the mission controller and counted by the
 * run-to-goal mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunCheckMission
{
    public RunCheckMission()
    {
        IsGoal = false;
        // Dribble past alone starts as passed.
        IsDribblePast = true;
        IsTrophy = false;
        IsEffort = false;
        IsMarkedGoal = false;
    }

    public bool IsGoal { get; set; }

    public bool IsDribblePast { get; set; }

    public bool IsTrophy { get; set; }

    public bool IsEffort { get; set; }

    public bool IsMarkedGoal { get; set; }
}
