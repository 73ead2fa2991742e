/*
 * Checks rival and boss movement in a run-to-goal match. The player is steered with tilt input,
 * contact is forced with hit, and the tests read positions and state machine states.
 * UnityEngine.Random is seeded before the steps that roll, so dribble and placement outcomes
 * repeat from run to run.
 */
using System;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The rivals and the boss as the player meets them: lane changes, repositioning after a dribble, the
/// boss's weave, the player's direction and the player shown again (30 frames = 1 s; rolls are seeded).
/// </summary>
public class RivalTests
{

    [Fact]
    public void ARivalSlidesNoFurtherThanThePlayerChangesLane()
    {
        using (var s = HostSession.Match())
        {
            s.Run("frames 90");
            // Positions are taken after 3 s, before a light tilt moves the player sideways for 1
            // s.
            Vector3 player = s.Position(HostSession.Player), rival = s.Position("RunGoalEnemy.Enemies.1");
            s.Run("tilt 0.02", "frames 30", "tilt 0");
            Assert.Equal("Enemy.RunState", s.Get("RunGoalEnemy.Enemies.1.EnemyStateMachine.mCurrentState"));
            // The rival stays in its run state, and its sideways shift may exceed the player's by
            // no more than 0.1.
            Assert.True(Math.Abs(s.Position("RunGoalEnemy.Enemies.1").z - rival.z) <= Math.Abs(s.Position(HostSession.Player).z - player.z) + 0.1f);
            s.AssertNoExceptions();
        }
    }

    [Theory]
    [InlineData("RunToGoal", "RunGoalEnemy")]
    [InlineData("CupMode", "CupModeEnemy")]
    public void ADribbleNearTheGoalPlacesNoRivalPastTheLastSpawnX(string mode, string spawn)
    {
        // Seed 2 sets the rival layout, and 510 frames (17 s) bring the player near the goal.
        UnityEngine.Random.InitState(2);
        using (var s = HostSession.Match(mode: mode))
        {
            s.Run("frames 510");
            int count = int.Parse(s.Get(spawn + ".Enemies.Count"));
            var before = new float[count];
            for (int i = 0; i < count; i++)
                before[i] = s.Position(spawn + ".Enemies." + i).x;
            // Reseeding just before the dribble pins down the repositioning roll.
            UnityEngine.Random.InitState(1);
            s.Run("hit " + HostSession.Player + " " + spawn + ".Enemies.0", "frames 5", "click CardManager.CardProperties.0", "frames 1");
            for (int i = 0; i < count; i++)
            {
                float x = s.Position(spawn + ".Enemies." + i).x;
                // Every rival must either lie at or before x = 121, the last spawn x, or stay
                // within 1 of where it stood.
                Assert.True(x <= 121 || Math.Abs(x - before[i]) < 1, i + ": " + before[i] + " -> " + x);
            }
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void TheBossWeavesFromThePlayersLane()
    {
        UnityEngine.Random.InitState(1);
        using (var s = HostSession.Match())
        {
            // A strong tilt moves the player to another lane before the boss is readied. The boss
            // must then start from that lane and stay within 3 of the player's z.
            s.Run("frames 90", "tilt 0.5", "frames 40", "tilt 0", "frames 60", "call RunGoalEnemy.BossReady", "frames 20");
            Assert.Equal("Enemy.BossRunState", s.Get("RunGoalEnemy.BossPlayer.EnemyStateMachine.mCurrentState"));
            Assert.True(Math.Abs(s.Position("RunGoalEnemy.BossPlayer").z - s.Position(HostSession.Player).z) < 3);
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void ThePlayerMovingSidewaysHasThatDirection()
    {
        using (var s = HostSession.Match())
        {
            s.Run("frames 90", "tilt 0.3", "frames 3");
            // Positive tilt reads as Right after 3 frames. The negative tilt is given 40 frames to
            // reverse the movement before Left is read.
            Assert.Equal("Right", s.Run("call PlayerMovement.GetCharacterDirection"));
            s.Run("tilt -0.3", "frames 40");
            Assert.Equal("Left", s.Run("call PlayerMovement.GetCharacterDirection"));
        }
    }

    [Fact]
    public void APlayerHiddenAndShownAgainRunsAndDribbles()
    {
        using (var s = HostSession.Match())
        {
            var player = (PlayerMovement)s.Value(HostSession.Player);
            player.Hide();
            // Show is handed the player's own CharacterManager after Hide.
            player.Show(player.CharacterManager);
            s.Run("frames 130", "hit " + HostSession.Player + " RunGoalEnemy.Enemies.0", "frames 10");
            // Seeded so that the card's dribble roll plays the Tazi animation. The player must
            // also have run past x = 10.
            UnityEngine.Random.InitState(1);
            s.Run("click CardManager.CardProperties.0", "frames 5");
            Assert.Equal("Tazi", s.Get(HostSession.Player + ".PlayerAnimator.CurrentStateName"));
            Assert.True(s.Position(HostSession.Player).x > 10);
            s.AssertNoExceptions();
        }
    }
}
