using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match clock and the match's start and end.
/// </summary>
public class PlayGame : MonoBehaviour
{
    public static event Action OnPlayerMovement;
    public event Action OnFinishGame;

    public IngameManager IngameManager;
    public Text TimeText;
    public Text CountdownText;
    public int CountdownSeconds = 3;

    public bool StartTimer;
    public int CurrentGameTime_Sec;

    private int mGameTime;
    private float mElapsedTime;
    private bool mIsFinished;

    /// <summary>
    /// Counts down on the HUD, then lets the player run and starts the clock.
    /// </summary>
    public IEnumerator Countdown()
    {
        for (int i = CountdownSeconds; i > 0; i--)
        {
            CountdownText.text = i.ToString();
            yield return new WaitForSeconds(1f);
        }
        CountdownText.text = "";
        IngameManager.IngameUIManager.OpenPanel(InGamePanels.HUD);
        StartTimer = true;
        if (OnPlayerMovement != null)
        {
            OnPlayerMovement();
        }
    }

    /// <summary>
    /// Counts up in seconds while the timer runs (cards pause it) and ends the match when time is up.
    /// </summary>
    private void Update()
    {
        if (!StartTimer || mIsFinished)
        {
            return;
        }
        mElapsedTime += Time.deltaTime;
        CurrentGameTime_Sec = (int)mElapsedTime;
        // Time Attack sets no game time: it has no clock and ends when effort runs out.
        if (mGameTime == 0)
        {
            return;
        }
        TimeText.text = (mGameTime - CurrentGameTime_Sec).ToString();
        if (CurrentGameTime_Sec >= mGameTime)
        {
            FinishGame();
        }
    }

    public bool IsFinishGame()
    {
        return mIsFinished;
    }

    public void SetGameTime(int seconds)
    {
        mGameTime = seconds;
        TimeText.text = seconds.ToString();
    }

    /// <summary>
    /// Ends the match once: the finish panel, then the mode's summary, then the saves.
    /// </summary>
    public void FinishGame()
    {
        if (mIsFinished)
        {
            return;
        }
        mIsFinished = true;
        StartTimer = false;
        if (OnFinishGame != null)
        {
            OnFinishGame();
        }
        IngameManager.CurrentGameMode.FinishGame();
        SaveMatch();
    }

    /// <summary>
    /// Writes the player's statistics and the played-game count; a won match gives a silver chest.
    /// </summary>
    private void SaveMatch()
    {
        CharacterManager characterManager = IngameManager.CharacterManager;
        WebConnection webConnection = IngameManager.WebConnection;
        webConnection.UpdatePlayerStatistics(characterManager.CharacterItem.Name, characterManager.GoalManager.GoalCount,
            characterManager.DribbleCount, characterManager.DribblePastCount, (int)characterManager.RunDistance,
            webConnection.CurrentGainedSkillPoint, characterManager.TrophyCount);
        webConnection.UpdatePlayedGameCount();

        // Only a Run to Goal level whose missions were met is won; a hit that ends a run mission
        // also sets IngameManager.MissionCompleted, but loses.
        RunToGoalMode runToGoal = IngameManager.CurrentGameMode as RunToGoalMode;
        bool isWon = runToGoal != null && runToGoal.MissionCompleted;
        GameMode gameMode = IngameManager.CurrentGameMode;
        gameMode.GetChestList();
        if (isWon)
        {
            gameMode.GainedChests.Add(new BallChestItem { ChestType = ChestTypes.Silver, GainCount = 1 });
        }
        gameMode.SaveChestList();
        characterManager.FinishGame.SetBallTo(isWon, isWon ? 1 : 0);
    }
}
