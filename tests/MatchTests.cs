/*
 * Plays whole Run to Goal matches through HostSession script commands and checks the start screen,
 * steering, effort, pickups, pausing and both ways a match ends. HostSession.Match opens each
 * session, taking effortRate, gameTime and savedInts (JSON fragments such as CharacterLevl or
 * SelectedCharIndex) where a test needs them. Values are read back by path, as strings through Get
 * or as raw objects through Value. Tests that need a fixed outcome seed UnityEngine.Random
 * immediately before the card click. The private helpers at the end read positions, effort, the
 * effort bar colour and the finish button's caption.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>A Run to Goal match from the menu's Play button to the finish panel and back (30 frames = 1 s).</summary>
public class MatchTests
{

    [Fact]
    public void StartsFromTheMenuWithTheLevelsMissionsThenRuns()
    {
        using (var s = HostSession.Match())
        {
            Assert.Equal("RunToGoalMode", s.Get("IngameManager.CurrentGameMode"));
            // With no saved level the match runs level 1.
            Assert.Equal("1", s.Get("IngameManager.CurrentRunMission.LevelId"));
            Assert.Equal("Keep at least 30% effort", s.Get("IngameUIManager.StartMissions.MissionEffort.Label.text"));
            Assert.Equal("False", s.Get("IngameUIManager.StartMissions.MissionMarkedGoal.gameObject.activeSelf"));
            Assert.Equal("True", s.Get("RunGoalEnemy.Enemies.0.inStadium"));
            // The third pickup lies beyond x 80 along the run.
            Assert.True(X(s, "RunToGoalPickup.mInUsePickups.2") > 80);
            // Right after the session opens, the player has not started yet.
            Assert.Equal("False", s.Get(HostSession.Player + ".StartGame"));

            s.Run("frames 100");
            Assert.Equal("", s.Get("PlayGame.CountdownText.text"));
            Assert.Equal("False", s.Get("IngameUIManager.StartMissions.gameObject.activeSelf"));
            // By the time the countdown text is empty, the player has moved beyond x 1.
            Assert.True(X(s, HostSession.Player) > 1);
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void SteersByTiltArrowsAndKeysWithinTheBorderAndBoosts()
    {
        using (var s = HostSession.Match())
        {
            s.Run("frames 100", "tilt 0.5", "frames 150");
            // Exactly -45 after 5 s of tilt: the border holds the player there rather than letting
            // it drift further.
            Assert.Equal(-45f, Z(s));

            // Touch input with direction 1 steers back the other way: more than 5 units off the
            // border within a second.
            s.Run("tilt 0", "call PanelSettings.SelectInputType Touch", "call CharacterManager.SetPlayerDirection 1", "frames 30");
            float afterArrows = Z(s);
            Assert.True(afterArrows > -40);

            s.Run("call CharacterManager.ResetPlayerDirection", "call PanelSettings.SelectInputType Accelerometer", "axis Horizontal 1");
            // The Horizontal axis is run with the device type set to Desktop;
            // EngineHost.DeviceType is static, so the finally puts Handheld back even if a step
            // throws.
            EngineHost.DeviceType = DeviceType.Desktop;
            try
            {
                s.Run("frames 20");
            }
            finally
            {
                EngineHost.DeviceType = DeviceType.Handheld;
            }
            // Axis 1 lowers z by more than 2 in 20 frames, the opposite way from direction 1 on
            // touch.
            Assert.True(Z(s) < afterArrows - 2);

            s.Run("axis Horizontal 0", "frames 30");
            Assert.Equal("True", s.Get("IngameUIManager.BoostSignImage.activeSelf"));
            float effort = Effort(s);
            s.Run("call ButtonBoost.OnPointerDown null", "frames 90");
            // While boost is held speed reads 10.5, 1.5 times the 7 read after release.
            Assert.Equal("10.5", s.Get(HostSession.Player + ".Speed"));
            Assert.Equal("False", s.Get("IngameUIManager.BoostSignImage.activeSelf"));
            Assert.Equal(1, PlayerPrefs.GetInt("BOOST_BUTTON"));
            // Over the 90 boosted frames (3 s), drain and boost together must take at least 6
            // effort.
            Assert.True(effort - Effort(s) >= 6);
            s.Run("call ButtonBoost.OnPointerUp null", "frames 2");
            Assert.Equal("7", s.Get(HostSession.Player + ".Speed"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void EffortDrainsRecoloursAlertsAndRefillsOnce()
    {
        // The Girl starts with 90 effort; level 10 has no dribble mission, so a trophy does not end it.
        using (var s = HostSession.Match(effortRate: 20, savedInts: ",\"SelectedCharIndex\":2,\"CharacterLevl\":10"))
        {
            s.Run("frames 100");
            Assert.Equal("90", s.Get("EffortController.CurrentEffort"));
            s.Run("frames 40");
            // After 40 more frames at effortRate 20, effort has lost at least 20 of the 90, and
            // the bar is still green.
            Assert.True(Effort(s) <= 70);
            Assert.Equal(Color.green, Fill(s));

            s.Run("frames 140");
            // After 180 frames of running the bar has turned red and the alert and the effort
            // button are up.
            Assert.Equal(Color.red, Fill(s));
            Assert.Equal("True", s.Get("PanelRedAlert.IsEffortAlert"));
            Assert.Equal("True", s.Get("IngameUIManager.EffortButton.gameObject.activeSelf"));

            // The effort button and a pickup in one step bring effort to exactly 90, the starting
            // value, so the pickup's +15 does not carry it higher.
            s.Run("click IngameUIManager.EffortButton", "hit " + HostSession.Player + " RunToGoalPickup.mInUsePickups.0", "frames 30");
            Assert.Equal("90", s.Get("EffortController.CurrentEffort"));
            Assert.Equal("False", s.Get("PanelRedAlert.IsEffortAlert"));

            s.Run("frames 100");
            Assert.True(Effort(s) < 50);
            // The button stays hidden though effort has fallen below 50 again: the refill is not
            // offered a second time in these 100 frames.
            Assert.Equal("False", s.Get("IngameUIManager.EffortButton.gameObject.activeSelf"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void PickupRaisesEffortAndTheTrophyMission()
    {
        using (var s = HostSession.Match(effortRate: 5))
        {
            s.Run("frames 200");
            float effort = Effort(s);
            s.Run("hit " + HostSession.Player + " RunToGoalPickup.mInUsePickups.0", "frames 30");
            Assert.Equal("+15", s.Get("EffortController.EffortFeedbackText.text"));
            // The pickup's +15 shows as feedback, and effort ends above the value read before it.
            Assert.True(Effort(s) > effort);
            Assert.Equal("1", s.Get("CharacterManager.TrophyCount"));
            Assert.Equal("True", s.Get("RunToGoalMode.RunCheckMission.IsTrophy"));
            // Collecting also hides the pickup's marker on the minimap.
            Assert.Equal("False", s.Get("IngameUIManager.MiniMap.PickupTransforms.0.gameObject.activeSelf"));

            // Trophy, dribble and the first effort check make three missions: the level is won at that check.
            s.Run("frames 90");
            Assert.Equal("True", s.Get("PlayGame.mIsFinished"));
            Assert.Equal("Mission completed!", s.Get("FinishGame.RunToGoalHeader.text"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void PauseListsTheMissionsWithTheirLiveState()
    {
        using (var s = HostSession.Match())
        {
            s.Run("frames 120", "hit " + HostSession.Player + " RunToGoalPickup.mInUsePickups.0", "call IngameUIManager.Pause");
            float x = X(s, HostSession.Player);
            s.Run("frames 30");
            // Exact equality of x across 30 frames shows the pause stops movement entirely.
            Assert.Equal(x, X(s, HostSession.Player));
            // The labels carry each mission's target: 1 goal, 30 effort (the "Keep at least 30%
            // effort" mission), 5 dribbles.
            Assert.Equal("1", s.Get("IngameUIManager.PauseMissions.MissionGoal.Label.text"));
            Assert.Equal("30", s.Get("IngameUIManager.PauseMissions.MissionEffort.Label.text"));
            Assert.Equal("5", s.Get("IngameUIManager.PauseMissions.MissionDribble.Label.text"));
            Assert.Equal("False", s.Get("IngameUIManager.PauseMissions.MissionMarkedGoal.gameObject.activeSelf"));
            // Green marks the trophy mission met by the pickup just taken; red marks the goal not
            // yet scored.
            Assert.Equal(Color.green, (Color)s.Value("IngameUIManager.PauseMissions.MissionTrophy.Label.color"));
            Assert.Equal(Color.red, (Color)s.Value("IngameUIManager.PauseMissions.MissionGoal.Label.color"));

            // Clicking the mission list itself closes it and play moves on.
            s.Run("click IngameUIManager.PauseMissions", "frames 30");
            Assert.Equal("False", s.Get("IngameUIManager.PauseMissions.gameObject.activeSelf"));
            Assert.True(X(s, HostSession.Player) > x);
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void EndsAtOnceWhenEnoughMissionsAreMetRaisesTheLevelSavesAndGoesToTheNextLevel()
    {
        using (var s = HostSession.Match(effortRate: 4))
        {
            s.Run("frames 620");
            // The same seeded shot that scores in EncounterTests; at level 1 that goal ends the
            // match straight away.
            UnityEngine.Random.InitState(1);
            s.Run("click CardManager.CardProperties.0", "frames 70");
            Assert.Equal("True", s.Get("PlayGame.mIsFinished"));
            Assert.Equal("True", s.Get("IngameUIManager.FinishPanel.activeSelf"));
            Assert.Equal("Mission completed!", s.Get("FinishGame.RunToGoalHeader.text"));
            Assert.Equal("True", s.Get("FinishGame.RunMissionUI.MissionGoal.SuccessIcon.activeSelf"));
            // The trophy mission failed, yet the level is completed, so not every mission has to
            // be met.
            Assert.Equal("True", s.Get("FinishGame.RunMissionUI.MissionTrophy.FailIcon.activeSelf"));
            Assert.Equal("Next Level", Label(s));
            // CharacterLevl is saved as 2 at once, while LevelText below still shows 1.
            Assert.Equal(2, PlayerPrefs.GetInt("CharacterLevl"));
            Assert.Equal("1", s.Get("IngameUIManager.SkillCountRunModeText.text"));
            // Statistics and chest data are stored as JSON strings, so only fragments are matched.
            Assert.Contains("\"GainedSkillCard\":1", PlayerPrefs.GetString("StandardStatistics"));
            Assert.Contains("\"GainCount\":1", PlayerPrefs.GetString("BallChestGainData"));
            Assert.Equal("You won 1 ball chest(s)!", s.Get("FinishGame.BallDescText.text"));
            // The success clip's event: the level before the level-up and the winning fans.
            Assert.Equal("1", s.Get("FinishGame.LevelText.text"));
            // A win plays entry 2 of the fan clip list; the lost matches in the next test get
            // entry 3.
            Assert.Equal(s.Get("SoundManager.FanSoundsAudioClips.2"), s.Get("SoundManager.FanSounds.clip"));

            s.Run("click FinishGame.NewGameButton", "frames 10");
            // Next Level loads level 2 and starts an unfinished match.
            Assert.Equal("2", s.Get("IngameManager.CurrentRunMission.LevelId"));
            Assert.Equal("False", s.Get("PlayGame.mIsFinished"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void EndsWhenTimeIsUpOrAtARivalInALevelWithoutDribblesThenRetriesAndReturnsToTheMenu()
    {
        // gameTime 8 makes the time run out within 330 frames (11 s); at level 10 a defender ends
        // the match instead of opening the card panel.
        using (var s = HostSession.Match(gameTime: 8, savedInts: ",\"CharacterLevl\":10"))
        {
            s.Run("frames 330");
            Assert.Equal("True", s.Get("PlayGame.mIsFinished"));
            Assert.Equal("Retry", Label(s));
            Assert.Equal("No ball chest this time.", s.Get("FinishGame.BallDescText.text"));
            Assert.Equal(s.Get("SoundManager.FanSoundsAudioClips.3"), s.Get("SoundManager.FanSounds.clip"));

            s.Run("click FinishGame.NewGameButton", "frames 10");
            // Retry keeps level 10.
            Assert.Equal("10", s.Get("IngameManager.CurrentRunMission.LevelId"));
            s.Run("frames 130", "hit " + HostSession.Player + " RunGoalEnemy.Enemies.0", "frames 10");
            Assert.Equal("True", s.Get("PlayGame.mIsFinished"));
            Assert.Equal("You ran into a rival!", s.Get("FinishGame.RunToGoalHeader.text"));
            Assert.Equal("Unhappy", s.Get(HostSession.Player + ".PlayerAnimator.CurrentStateName"));
            Assert.Equal("No ball chest this time.", s.Get("FinishGame.BallDescText.text"));
            // Losing leaves the saved level at 10.
            Assert.Equal(10, PlayerPrefs.GetInt("CharacterLevl"));

            s.Run("click IngameUIManager.MenuButton", "frames 60");
            Assert.Equal("MainMenu", s.Get("MainGameManager.currentState"));
            // Four character entries, like the four-slot BoughtCharacters list in MenuScreenTests.
            Assert.Equal("4", s.Get("WebConnection.CharacterItem.Count"));
            // Two matches were played in this session: the timed-out one and the one ended by the
            // rival.
            Assert.Equal("2", s.Get("WebConnection.mPlayedGameCount"));
            // Back in the menu, time runs at scale 1.
            Assert.Equal("1", s.Get("Time.timeScale"));
            s.AssertNoExceptions();
        }
    }

    private static float X(HostSession s, string path)
    {
        return s.Position(path).x;
    }

    /// <summary>
    /// Steering moves the player along z; -45 is where the border holds it.
    /// </summary>
    private static float Z(HostSession s)
    {
        return s.Position(HostSession.Player).z;
    }

    /// <summary>
    /// Casts the raw value, so CurrentEffort must be a float; Get would give its text.
    /// </summary>
    private static float Effort(HostSession s)
    {
        return (float)s.Value("EffortController.CurrentEffort");
    }

    /// <summary>
    /// The colour of the first fill image stands for the whole effort bar.
    /// </summary>
    private static Color Fill(HostSession s)
    {
        return (Color)s.Value("EffortController.FillImages.0.color");
    }

    /// <summary>
    /// The finish button's caption sits on a child Text, found with GetComponentInChildren; it
    /// reads "Next Level" after a win and "Retry" after a loss.
    /// </summary>
    private static string Label(HostSession s)
    {
        return ((Component)s.Value("FinishGame.NewGameButton")).GetComponentInChildren<UnityEngine.UI.Text>().text;
    }

}
