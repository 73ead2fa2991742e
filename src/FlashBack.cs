using System;
using UnityEngine;

/// <summary>
/// Full-screen fade used between the match's shots.
/// </summary>
public class FlashBack : MonoBehaviour
{
    public event Action OnAfterShotFadeIn;
    public event Action OnAfterShotFadeOut;

    public void StartFadeIn(float speed)
    {
    }

    public void StartFadeOut(float speed)
    {
    }

    public void StartGameFadeIn()
    {
    }
}
