/*
 * Drives a Run to Goal match through HostSession script commands and checks each card encounter by
 * reading game state back as strings at dotted paths. Every test opens its own session in a using
 * block and ends with AssertClean. Random.InitState is called immediately before the card click,
 * so the roll that decides the outcome is fixed. In these tests seed 1 always leads to the
 * successful outcome and seed 4 to the failed one. Player progress is judged on the x coordinate
 * alone, through the X helper.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A Run to Goal match's encounters: a defender and the trick cards, the shot or cross cards past the
/// penalty line, the keeper and the goal, and unlocking a card (30 frames = 1 s; rolls are seeded).
/// </summary>
public class EncounterTests
{
    /// <summary>
    /// Script command for a hit between the player, found through HostSession.Player, and the first
    /// entry of RunGoalEnemy.Enemies; the dribble and unlock tests reuse it.
    /// </summary>
    private const string mDefender = "hit " + HostSession.Player + " RunGoalEnemy.Enemies.0";

    [Fact]
    public void ADefenderStopsPlayForTheTricksAndADribblePastRunsOn()
    {
        using (var s = HostSession.Match())
        {
            // 130 frames, about 4.3 s, let the run get under way before the defender is hit, and
            // the 10 frames after it give the card panel time to open.
            s.Run("frames 130", mDefender, "frames 10");
            Assert.Equal("True", s.Get("IngameUIManager.Panels.1.activeSelf"));
            // Time scale 0 shows the match is frozen while the card panel waits for a choice.
            Assert.Equal("0", s.Get("Time.timeScale"));
            Assert.Equal("Choose a dribble card", s.Get("CardManager.PanelDescText.text"));
            Assert.Equal("Greyhound Dash", s.Get("CardManager.CardProperties.0.Name"));
            Assert.Equal("Purchased", s.Get("CardManager.CardProperties.0.PurchaseState"));
            Assert.Equal("NotPurchase", s.Get("CardManager.CardProperties.1.PurchaseState"));

            // Seeding right before the click fixes the dribble roll; with seed 1 it succeeds, as
            // the assertions below show.
            Random.InitState(1);
            s.Run("click CardManager.CardProperties.0", "frames 5");
            Assert.Equal("Tazi", s.Get(HostSession.Player + ".PlayerAnimator.CurrentStateName"));
            Assert.Equal("1", s.Get("CharacterManager.DribblePastCount"));
            Assert.Equal("+5", s.Get("EffortController.EffortFeedbackText.text"));
            Assert.Equal("Dribbled past!", s.Get("ShowFeedBackLabel.DribbleSuccessText.text"));
            Assert.Equal("True", s.Get("IngameUIManager.Panels.0.activeSelf"));
            Assert.Equal(1, PlayerPrefs.GetInt("Greyhound Dash"));

            // The first second lets play resume; the position is taken only after it, so the next
            // second must carry the player more than 5 units along x on its own.
            s.Run("frames 30");
            float x = X(s);
            s.Run("frames 30");
            Assert.Equal("False", s.Get("CharacterManager.SpecialPause"));
            Assert.True(X(s) > x + 5);
            AssertClean(s);
        }
    }

    [Fact]
    public void AFailedDribbleCostsEffortAndPushesThePlayerBack()
    {
        using (var s = HostSession.Match(effortRate: 5))
        {
            s.Run("frames 130", mDefender, "frames 10");
            float x = X(s);
            // The hit froze a drain step on its way; the card's cost comes on top of it.
            float target = float.Parse(s.Get("EffortController.mEffortDirectionValue"));
            // Seed 4 makes the same dribble fail.
            Random.InitState(4);
            s.Run("click CardManager.CardProperties.0", "frames 5");
            // Both state names pass, so the check does not depend on which of the two states the
            // animator is in 5 frames after the click.
            Assert.Contains(s.Get(HostSession.Player + ".PlayerAnimator.CurrentStateName"), new[] { "Tokez", "Tricked" });
            Assert.Equal("-10", s.Get("EffortController.EffortFeedbackText.text"));
            Assert.Equal("Tackled!", s.Get("ShowFeedBackLabel.DribbleFailText.text"));
            Assert.True(X(s) < x - 5);
            // The count reads 1 after this failed dribble, just as after the success in the first
            // test.
            Assert.Equal("1", s.Get("CharacterManager.DribblePastCount"));

            s.Run("frames 30");
            // Compared as text, so the value must match exactly: if the frozen step had left 85,
            // CurrentEffort must read "75". float.Parse and ToString both use the current culture,
            // so the two strings are formatted alike.
            Assert.Equal((target - 10).ToString(), s.Get("EffortController.CurrentEffort"));
            x = X(s);
            s.Run("frames 30");
            Assert.Equal("False", s.Get("CharacterManager.SpecialPause"));
            Assert.True(X(s) > x + 5);
            AssertClean(s);
        }
    }

    [Fact]
    public void AShotPastThePenaltyLineScoresPaysCountsAndRestartsFromTheStart()
    {
        // Level 2 comes in through savedInts, a fragment with a leading comma that adds
        // CharacterLevl to the saved integers; at this level a goal does not finish the match, as
        // the mIsFinished check below requires.
        using (var s = HostSession.Match(effortRate: 4, savedInts: ",\"CharacterLevl\":2"))
        {
            // 620 frames, about 20.7 s, carry the player beyond x 120 without any hit, and the
            // shot card panel is open by then.
            s.Run("frames 620");
            Assert.True(X(s) > 120);
            Assert.Equal("Choose a shot card", s.Get("CardManager.PanelDescText.text"));
            Assert.Equal("Lightning Shot", s.Get("CardManager.CardProperties.0.Name"));

            Random.InitState(1);
            s.Run("click CardManager.CardProperties.0", "frames 5");
            Assert.Equal("SimsekSut", s.Get(HostSession.Player + ".PlayerAnimator.CurrentStateName"));
            s.Run("frames 30");
            // Any of the four dives passes; the check is that the keeper reacts, not where it
            // goes.
            Assert.Contains(s.Get("GoalKeeper.GoalKeeperAnimator.CurrentStateName"), new[] { "LeftHigh", "LeftLow", "RightHigh", "RightLow" });
            Assert.Equal("True", s.Get("GoalKeeper.BallAnimator.gameObject.activeSelf"));

            s.Run("frames 30");
            Assert.Equal("Happy", s.Get(HostSession.Player + ".PlayerAnimator.CurrentStateName"));
            Assert.Equal("1", s.Get("CharacterManager.GoalManager.GoalCount"));
            Assert.Equal("1", s.Get("IngameUIManager.GoalText.text"));
            // The starting 500 skill cards plus 1 for the goal give 501.
            Assert.Equal(501, PlayerPrefs.GetInt("CharacterSkillPoint"));
            Assert.Equal("True", s.Get("ShowFeedBackLabel.GoalSuccessAnim.isPlaying"));
            Assert.Equal("+5", s.Get("EffortController.EffortFeedbackText.text"));
            Assert.Equal("True", s.Get("RunToGoalMode.RunCheckMission.IsGoal"));
            Assert.Equal("False", s.Get("PlayGame.mIsFinished"));

            s.Run("frames 35");
            // Exact equality: 35 frames after the result the player stands back at x 0.
            Assert.Equal(0f, X(s));
            s.Run("frames 40");
            Assert.True(X(s) > 2);
            Assert.Equal("False", s.Get(HostSession.Player + ".IsShooting"));
            AssertClean(s);
        }
    }

    [Fact]
    public void ASavedShotCostsEffortPaysNothingAndPlayRestarts()
    {
        using (var s = HostSession.Match())
        {
            s.Run("frames 620");
            Random.InitState(4);
            // 65 frames cover the shot, the keeper and the result in one step, the 5 + 30 + 30
            // that the scoring test takes in three.
            s.Run("click CardManager.CardProperties.0", "frames 65");
            Assert.Equal("Unhappy", s.Get(HostSession.Player + ".PlayerAnimator.CurrentStateName"));
            Assert.Equal("False", s.Get("GoalKeeper.BallAnimator.gameObject.activeSelf"));
            Assert.Equal("0", s.Get("CharacterManager.GoalManager.GoalCount"));
            // 500 is the starting skill count, unchanged; this test reads it from WebConnection,
            // while the scoring test reads PlayerPrefs.
            Assert.Equal("500", s.Get("WebConnection.CharacterSkillPoint"));
            Assert.Equal("-10", s.Get("EffortController.EffortFeedbackText.text"));
            Assert.Equal("True", s.Get("ShowFeedBackLabel.GoalFailAnim.isPlaying"));

            s.Run("frames 35");
            Assert.Equal(0f, X(s));
            AssertClean(s);
        }
    }

    [Fact]
    public void ACrossFromTheWingGoesToTheStrikerWhoShootsAtTheKeeper()
    {
        using (var s = HostSession.Match(savedInts: ",\"CharacterLevl\":3"))
        {
            // 690 frames in all; tilt 0.5 for 90 of them moves the player sideways (toward
            // negative z, as the steering test in MatchTests shows), and the panel then offered is
            // the cross panel, not the shot panel.
            s.Run("frames 100", "tilt 0.5", "frames 90", "tilt 0", "frames 500");
            Assert.Equal("Choose a cross card", s.Get("CardManager.PanelDescText.text"));
            Assert.Equal("Header", s.Get("CardManager.CardProperties.0.Name"));

            Random.InitState(1);
            s.Run("click CardManager.CardProperties.0", "frames 5");
            Assert.Equal("True", s.Get("ForverPlayer.gameObject.activeSelf"));
            Assert.Equal("SagOrta", s.Get(HostSession.Player + ".PlayerAnimator.CurrentStateName"));
            s.Run("frames 30");
            Assert.Equal("RightKafa", s.Get("ForverPlayer.ForvetAnimator.CurrentStateName"));
            // The camera follows the striker during the header.
            Assert.Equal("ForverPlayer", s.Get("FollowCamera.Target"));
            s.Run("frames 45");
            Assert.Contains(s.Get("GoalKeeper.GoalKeeperAnimator.CurrentStateName"), new[] { "LeftHigh", "LeftLow", "RightHigh", "RightLow" });

            s.Run("frames 80");
            Assert.Equal("False", s.Get("ForverPlayer.gameObject.activeSelf"));
            // Only x under 10 is required, so play has restarted near the start whatever the
            // keeper did.
            Assert.True(X(s) < 10);
            AssertClean(s);
        }
    }

    [Fact]
    public void ALockedCardUnlocksForItsCostsOrShowsTheNotEnoughCardsPanel()
    {
        using (var s = HostSession.Match())
        {
            s.Run("frames 130", mDefender, "frames 10");
            // Card 2's click opens Panels.3, the not-enough-cards panel the test name refers to,
            // rather than the unlock dialog card 1 gets.
            s.Run("click CardManager.CardProperties.2");
            Assert.Equal("True", s.Get("IngameUIManager.Panels.3.activeSelf"));
            s.Run("call IngameUIManager.ClosePanel");
            Assert.Equal("True", s.Get("IngameUIManager.Panels.1.activeSelf"));
            // Closing that panel returns to the card panel with the game still frozen.
            Assert.Equal("0", s.Get("Time.timeScale"));

            s.Run("click CardManager.CardProperties.1");
            Assert.Equal("1", s.Get("IngameUIManager.PanelUnlockCard.CanvasGroup.alpha"));
            Assert.Equal("Unlock this card for 60 skill cards and 0 trophies?", s.Get("IngameUIManager.PanelUnlockCard.DescText.text"));
            // Cancelling hides the dialog and leaves the card panel open.
            s.Run("click IngameUIManager.PanelUnlockCard.CancelButtons.0");
            Assert.Equal("0", s.Get("IngameUIManager.PanelUnlockCard.CanvasGroup.alpha"));
            Assert.Equal("True", s.Get("IngameUIManager.Panels.1.activeSelf"));

            Random.InitState(1);
            s.Run("click CardManager.CardProperties.1", "click IngameUIManager.PanelUnlockCard.UnlockButton", "frames 5");
            Assert.Equal("BacakArasi", s.Get(HostSession.Player + ".PlayerAnimator.CurrentStateName"));
            // 500 starting skill cards minus the 60 named in the dialog leave 440; the trophy
            // count reads 10 after a cost of 0 trophies.
            Assert.Equal(440, PlayerPrefs.GetInt("CharacterSkillPoint"));
            Assert.Equal(10, PlayerPrefs.GetInt("CharacterThrophy"));
            Assert.Equal(1, PlayerPrefs.GetInt("Nutmeg"));
            // Unlocking and playing the card resumes time.
            Assert.Equal("1", s.Get("Time.timeScale"));
            AssertClean(s);
        }
    }

    /// <summary>
    /// Only x is read: progress, the push-back after a tackle and the restart at 0 are all judged
    /// on it.
    /// </summary>
    private static float X(HostSession s)
    {
        return s.Position(HostSession.Player).x;
    }

    /// <summary>
    /// Besides the exception check, a test fails if any log line contains "There is no card image".
    /// </summary>
    private static void AssertClean(HostSession s)
    {
        s.AssertNoExceptions();
        Assert.DoesNotContain(s.Log, l => l.Contains("There is no card image"));
    }
}
