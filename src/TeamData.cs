/*
 * Plain data containers with parameterless constructors: TeamData holds a list of TeamItem
 * entries, each carrying one team's name, logo and numeric settings.
 */
using System.Collections.Generic;

public class TeamData
{
    public List<TeamItem> Teams { get; set; }
    public TeamData()
    {

    }
}

public class TeamItem
{
    public string Name { get; set; }
    public string LogoName { get;  set; }
    public int MinGoalCount { get; set; }
    public int Season { get; set; }
    public int LadderIndex { get; set; }

    public int EnemyFormaIndex { get; set; }

    public TeamItem()
    {

    }
}
