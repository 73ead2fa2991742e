/*
 * Plain container of per-player counters with public get and set and no behaviour of its own.
 */
using UnityEngine;

public class PlayerStatistics 
{
    public int GoalCount { get; set; }
    public int DribbleCount { get; set; }
    public int PassedManCount { get; set; }
    public int RunDistance { get; set; }
    public int GainedSkillCard { get; set; }
    public int GainedTrophy { get; set; }
}
