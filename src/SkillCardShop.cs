using System;
using UnityEngine;

/// <summary>
/// The skill-card shop.
/// </summary>
public class SkillCardShop : FootballBehaviour
{
    public Sprite SkillCardSprite;
    public Sprite TrophyCardSprite;

    public void Open(Action onClose)
    {
    }

    public void Close()
    {
    }
}
