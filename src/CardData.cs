/*
 * Plain data holders for cards. CardData keeps one CharacterCards set for each of four character
 * kinds, and each set holds enemy, shot and cross-ball card lists. CardItem carries one card's
 * effort changes, hit ratio, costs, image, animation and sorting order.
 */
using System.Collections.Generic;
using Characters;

public class CardData
{
    public CharacterCards Standard { get; set; }
    public CharacterCards Speedy { get; set; }
    public CharacterCards Girl   { get; set; }
    public CharacterCards Stronger { get; set; }
}

public class CardItem
{
    public string Name { get; set; }
    public int EffortLose { get; set; }
    public int EffortGain { get; set; }
    public float HitRatio { get; set; }
    public string ImageName { get; set; }
    public string AnimationName { get; set; }
    public int SkillCost { get; set; }
    public int TrophyCost { get; set; }
    public int SortingOrder { get; set; }
}

public class CharacterCards
{
    public List<CardItem> EnemyCards { get; set; }
    public List<CardItem> ShotCards { get; set; }
    public List<CardItem> CrossBallCards { get; set; }
}
