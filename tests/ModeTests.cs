/*
 * Plays Cup mode and Time Attack end to end through a host session. The menu is driven with calls,
 * clicks and frame counts, and the tests then read scene values and saved preferences. Cup builds
 * a save folder with the given cup progress and a 30-second match, opens the cup panel and returns
 * the session. ScoreOnceThenTimeIsUp then plays one match to its end. Saved values such as
 * CupInfo, trophies, skill points and the high score are read straight from PlayerPrefs, so each
 * assert sees what the match wrote, and every test ends by checking the log for exception or error
 * lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Cup mode, Time Attack and its time missions, each played from the menu (30 frames = 1 s).</summary>
public class ModeTests
{
    [Fact]
    public void CupPanelShowsTheSeasonAWinOpensTheNextTeamAndTooFewGoalsKeepTheProgress()
    {
        // Progress "0;1" means season 0 with team 1 current. Team 0 shows its sprite, team 1 is
        // named and selected, and team 2 is still locked with the "???" name and the lock sprite.
        using (var s = Cup("0;1"))
        {
            Assert.Equal("Team_RedLions", s.Get("PanelCupMode.SeasonItems.0.TeamImage.sprite"));
            Assert.Equal("Blue Sharks", s.Get("PanelCupMode.SeasonItems.1.TeamName.text"));
            Assert.Equal("True", s.Get("PanelCupMode.SeasonItems.1.TeamToggle.isOn"));
            Assert.Equal("???", s.Get("PanelCupMode.SeasonItems.2.TeamName.text"));
            Assert.Equal("Team_GreenEagles_Lock", s.Get("PanelCupMode.SeasonItems.2.TeamImage.sprite"));
            Assert.Equal("Score at least 2 goal(s)", s.Get("PanelCupMode.MinGoalCountTexts.1.text"));

            // The panel's Next button and then Play start a cup match against the selected team.
            // The 5 and 10 frame pauses let each screen change finish before the next call.
            s.Run("call MenuButtonEvents.ButtonCupModeNext", "frames 5", "call MenuButtonEvents.ButtonPlay", "frames 10");
            Assert.Equal("CupMode", s.Get("IngameManager.CurrentGameMode"));
            ScoreOnceThenTimeIsUp(s);
            // One goal against team 1 moves the saved progress from "0;1" to "0;2", so the next
            // team opens.
            Assert.Equal("1", s.Get("IngameUIManager.GoalCountCupModeText.text"));
            Assert.Equal("0;2", PlayerPrefs.GetString("CupInfo"));

            // New Game brings the cup panel back over the match, now with team 2 unlocked and
            // selected.
            s.Run("click FinishGame.NewGameButton", "frames 5");
            Assert.Equal("1", s.Get("IngameUIManager.PanelCupMode.CanvasGroup.alpha"));
            Assert.Equal("Green Eagles", s.Get("IngameUIManager.PanelCupMode.SeasonItems.2.TeamName.text"));
            Assert.Equal("True", s.Get("IngameUIManager.PanelCupMode.SeasonItems.2.TeamToggle.isOn"));

            // Against team 2 the match loads level 2 and its rival formation. A single goal this
            // time leaves the saved progress at "0;2".
            s.Run("call FinishGame.OnNextTeamCupMode", "frames 10");
            Assert.Equal("2", s.Get("CupMode.CurrentLevel"));
            Assert.Equal("2", s.Get("CupModeEnemyGraphics.CurrentFormaIndex"));
            ScoreOnceThenTimeIsUp(s);
            Assert.Equal("0;2", PlayerPrefs.GetString("CupInfo"));
            AssertClean(s);
        }
    }

    [Fact]
    public void WinningTheSeasonsLastTeamPaysTrophiesOpensThePopupAndTheNextSeason()
    {
        // The last team of season 0 (ladder index 5) is edited to need only one goal instead of
        // three, which the helper's single goal then meets.
        string teams = HostSession.Bundled("Teams.json").Replace("\"MinGoalCount\": 3, \"Season\": 0, \"LadderIndex\": 5", "\"MinGoalCount\": 1, \"Season\": 0, \"LadderIndex\": 5");
        using (var s = Cup("0;5", teams))
        {
            Assert.Equal("True", s.Get("PanelCupMode.SeasonItems.5.TeamToggle.isOn"));
            s.Run("call MenuButtonEvents.ButtonCupModeNext", "frames 5", "call MenuButtonEvents.ButtonPlay", "frames 10");
            Assert.Equal("0", s.Get("IngameUIManager.PanelTournamentComplete.CanvasGroup.alpha"));
            ScoreOnceThenTimeIsUp(s);
            // Beating the last team rolls the progress over to the next season's first team,
            // "1;0". It also shows the tournament popup, which was hidden during the match.
            Assert.Equal("1;0", PlayerPrefs.GetString("CupInfo"));
            Assert.Equal(160, PlayerPrefs.GetInt("CharacterThrophy"));
            Assert.Equal("1", s.Get("IngameUIManager.PanelTournamentComplete.CanvasGroup.alpha"));
            // The popup shows +150 while the stored trophy count reads 160.
            Assert.Equal("+150", s.Get("PanelTournamentComplete.TrophyText.text"));

            // Closing the popup before New Game leaves it hidden. The cup panel then shows season
            // 1, and the current team is Iron Bears.
            s.Run("call PanelTournamentComplete.Close", "click FinishGame.NewGameButton", "frames 5");
            Assert.Equal("0", s.Get("IngameUIManager.PanelTournamentComplete.CanvasGroup.alpha"));
            Assert.Equal("1", s.Get("IngameUIManager.PanelCupMode.SeasonText.text"));
            Assert.Equal("Iron Bears", s.Get("WebConnection.CurrentTeam.Name"));
            AssertClean(s);
        }
    }

    [Fact]
    public void TimeAttackRunsThroughLanesAndPickupsUntilEffortRunsOutAndSavesTheHighScore()
    {
        using (var s = HostSession.Match(mode: "TimeAttack"))
        {
            // Time Attack runs without a goalkeeper.
            Assert.Equal("TimeAttackMode", s.Get("IngameManager.CurrentGameMode"));
            Assert.Equal("False", s.Get("GoalKeeper.gameObject.activeSelf"));
            for (int i = 0; i < 10; i++)
            {
                // Rivals stand 5 apart from x = 15, so rival 9 is at 60, each in one of four
                // lanes. The first pickup waits further on at x = 100.
                Vector3 position = s.Position("TimeAttackEnemy.Enemies." + i);
                Assert.Equal(15f + 5 * i, position.x);
                Assert.Contains(position.z, new[] { -1.5f, -0.5f, 0.5f, 1.5f });
            }
            Assert.Equal(100f, s.Position("TimeAttackPickup.mInUsePickups.0").x);

            // After 250 frames the player meets the pickup. Effort is refilled to 100, and the
            // pickup is moved 100 ahead to x = 200.
            s.Run("frames 250", "hit CharacterManager.PlayerMovement TimeAttackPickup.mInUsePickups.0", "frames 40");
            Assert.Equal("100", s.Get("EffortController.CurrentEffort"));
            Assert.Equal(200f, s.Position("TimeAttackPickup.mInUsePickups.0").x);
            // At 1590 frames (53 s) the run still goes on. After 500 frames more, about 70 s in
            // all, effort has fallen below 10, the match ends and the finish panel shows.
            s.Run("frames 1300");
            Assert.Equal("False", s.Get("PlayGame.mIsFinished"));

            s.Run("frames 500");
            Assert.Equal("True", s.Get("PlayGame.mIsFinished"));
            Assert.True(float.Parse(s.Get("EffortController.CurrentEffort")) < 10);
            Assert.Equal("True", s.Get("IngameUIManager.FinishPanel.activeSelf"));
            // The run distance is parsed with the invariant culture and truncated. More than 300 m
            // must have been run, and that whole number is what was saved as the high score.
            int distance = (int)float.Parse(s.Get("CharacterManager.RunDistance"), System.Globalization.CultureInfo.InvariantCulture);
            Assert.True(distance > 300);
            Assert.Equal(distance, PlayerPrefs.GetInt("TimeAttackHighScoreKey"));

            s.Run("click IngameUIManager.MenuButton", "frames 60", "call MenuButtonEvents.ButtonLeaderboard");
            // The leaderboard button posts that saved distance, which shows up in the log.
            Assert.Contains("Leaderboard GOOGLE_LEADERBOARD_ID: LocalPlayer " + distance, s.Log);
            AssertClean(s);
        }
    }

    [Fact]
    public void TimeMissionsShowCompleteWhenPassedPayLessTheSecondTimeAndMakeWayForTheNext()
    {
        // The server sends the goals from the dearest down; they are shown from the cheapest up.
        string missions = Newtonsoft.Json.JsonConvert.SerializeObject(Newtonsoft.Json.Linq.JArray.Parse(HostSession.Bundled("TimeMissions.json")).Reverse());
        // The reversed list is passed as the server's mission data, so rows come out cheapest
        // first. Row 0 asks for more than 1 dribble, and row 3 asks for more than 50 m.
        using (var s = HostSession.Match(mode: "TimeAttack", timeMissions: missions))
        {
            Assert.Equal("Dribble past more than 1 rivals", Row(s, 0));
            Assert.Equal("Run more than 50 m", Row(s, 3));
            // No high score has been saved yet, so the panel reads 0 m.
            Assert.Equal("0 m", s.Get("TimeMissionSystem.HighscoreText.text"));

            // Within 5 s two rivals are dribbled past, which passes the first mission at once.
            // Skill points reach 505, the feedback label names the mission, and row 0 turns to the
            // success sprite.
            s.Run("frames 150");
            Assert.Equal("2", s.Get("CharacterManager.DribbleCount"));
            Assert.Equal(505, PlayerPrefs.GetInt("CharacterSkillPoint"));
            Assert.Equal("Mission done: more than 1 dribbles!", s.Get("ShowFeedBackLabel.TimeMissionFeedback.text"));
            Assert.Equal("MissionSuccessSprite", s.Get("TimeMissionSystem.MissionImages.0.sprite"));
            // A second later the passed row gives way to a later goal (more than 8 rivals, in row
            // 7), and row 0 waits again.
            s.Run("frames 30");
            Assert.Equal("Dribble past more than 8 rivals", Row(s, 7));
            Assert.Equal("MissionWaitSprite", s.Get("TimeMissionSystem.MissionImages.0.sprite"));

            // Every dribble mission (1 to 12) and the meter ones to 300 m pay in full: 80 + 50.
            s.Run("frames 1800");
            Assert.Equal("True", s.Get("PlayGame.mIsFinished"));
            Assert.Equal(630, PlayerPrefs.GetInt("CharacterSkillPoint"));
            // The finished missions are saved as one comma-separated string of nine entries.
            Assert.Equal(9, PlayerPrefs.GetString("TimeAttackMission").Split(',').Length);

            // The same missions again pay a tenth, rounded down: 0+1+1+2+3 and 0+1+1+2.
            s.Run("click FinishGame.NewGameButton", "frames 10");
            // New Game restarts Time Attack, and the panel now shows the saved high score.
            Assert.Equal(PlayerPrefs.GetInt("TimeAttackHighScoreKey") + " m", s.Get("TimeMissionSystem.HighscoreText.text"));
            s.Run("frames 2000");
            Assert.Equal(641, PlayerPrefs.GetInt("CharacterSkillPoint"));
            AssertClean(s);
        }
    }

    /// <summary>
    /// A returning player's save with the cup progress ("season;team"), 30-second cup matches and a
    /// first shot card that always scores (optional teams data); the menu's cup panel is open.
    /// </summary>
    private static HostSession Cup(string cupInfo, string teams = null)
    {
        // The save marks a returning player and holds the cup progress string as given.
        string dataPath = HostSession.SaveFolder("\"Ints\":{\"FIRST_LOGIN \":1},\"Strings\":{\"CupInfo\":\"" + cupInfo + "\"}");
        File.WriteAllText(Path.Combine(dataPath, "GameData.json"), "{ \"GameTimeRunToGoal\": 90, \"GameTimeCupMode\": 30 }");
        // Raising the shot card's hit ratio to 100 makes the first card always score.
        File.WriteAllText(Path.Combine(dataPath, "Cards.json"), HostSession.Bundled("Cards.json").Replace("\"HitRatio\": 60", "\"HitRatio\": 100"));
        if (teams != null)
            File.WriteAllText(Path.Combine(dataPath, "Teams.json"), teams);
        var s = new HostSession(dataPath, 60);
        // Opens the cup panel from the main menu and waits one second for it.
        s.Run("call MenuButtonEvents.ButtonCupMode", "frames 30");
        Assert.Equal("CupMode", s.Get("MainGameManager.currentState"));
        return s;
    }

    /// <summary>Runs to the shot cards, scores with the first, and runs on until the clock ends the match.</summary>
    private static void ScoreOnceThenTimeIsUp(HostSession s)
    {
        // 620 frames reach the shot cards. The 900 frames after the click are 30 s, enough to run
        // out the clock after the goal.
        s.Run("frames 620", "click CardManager.CardProperties.0", "frames 900");
        Assert.Equal("1", s.Get("GoalManager.GoalCount"));
        Assert.Equal("True", s.Get("PlayGame.mIsFinished"));
    }

    private static string Row(HostSession s, int index)
    {
        return s.Get("TimeMissionSystem.mMissionTexts." + index + ".text");
    }

    private static void AssertClean(HostSession s)
    {
        // Any log line containing Exception or Error fails the test.
        Assert.DoesNotContain(s.Log, l => l.Contains("Exception") || l.Contains("Error"));
    }
}
