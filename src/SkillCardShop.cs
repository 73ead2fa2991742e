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
        CanvasGroup.Open();
    }

    public void Close()
    {
        CanvasGroup.Close();
    }
}
