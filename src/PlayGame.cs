using System;
using UnityEngine;

/// <summary>
/// The match clock and the match's start and end.
/// </summary>
public class PlayGame : MonoBehaviour
{
    public static event Action OnPlayerMovement;
    public event Action OnFinishGame;

    public bool StartTimer;
    public int CurrentGameTime_Sec;

    public bool IsFinishGame()
    {
        return false;
    }

    public void SetGameTime(int seconds)
    {
    }

    public void FinishGame()
    {
    }
}
