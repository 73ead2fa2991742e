/*
 * Record with a Guid Id and integer mission and reward types and costs.
 */
using System;

public class TimeMissionsData
{
    public Guid Id { get; set; }

    public int MissionType { get; set; }

    public int MissionCost { get; set; }
    
    public int RewardType { get; set; }

    public int RewardCost { get; set; }
}
