/*
 * Plays the tutorial that a first login leads to, step by step: it calls each step's OK handler,
 * moves the player onto markers with "hit" commands, and clicks the offered card. ToTheCrossStep
 * is the shared path from loading the training up to step 5, and AssertStep checks that a step's
 * panel is open with Time.timeScale at 0. The FIRST_LOGIN pref stays 0 until the final step opens.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Training on a first login: the mode buttons lead to the tutorial, whose steps open in turn (each
/// freezing time) and whose end closes the first login (30 frames = 1 s).
/// </summary>
public class TrainingTests
{
    /// <summary>
    /// Before the tutorial ends these buttons all lead to Training; afterwards each leads to its
    /// own mode.
    /// </summary>
    private static readonly string[] mModes = { "TimeAttack", "CupMode", "RunToGoal" };

    [Fact]
    public void FirstLoginRunsTheTutorialStepByStepThenTheModesLeadToThemselves()
    {
        using (var s = new HostSession())
        {
            foreach (string mode in mModes)
            {
                s.Run("call MenuButtonEvents.Button" + mode, "frames 30");
                Assert.Equal("Training", s.Get("WebConnection.GameType"));
            }
            // Play starts the training that the mode buttons set.
            s.Run("call MenuButtonEvents.ButtonPlay");
            ToTheCrossStep(s);

            // Direction 1 for 90 frames moves the player into position; then the direction is
            // reset and the player reaches MarkedGoal1, where a cross card is offered.
            s.Run("call PanelTutorial.OnButtonOkStep5Clicked", "call CharacterManager.SetPlayerDirection 1", "frames 90",
                "call CharacterManager.ResetPlayerDirection", "hit " + HostSession.Player + " PanelTutorial.MarkedGoal1", "frames 90");
            Assert.Equal("CrossBall", s.Get("CardManager.mCurrentCardType"));
            s.Run("click CardManager.CardProperties.0", "frames 200");
            AssertStep(s, 6);
            Assert.Equal("Shot", s.Get("PanelTutorial.TutorialStep"));
            // At step 6 the first login is still not marked as done.
            Assert.Equal(0, PlayerPrefs.GetInt("FIRST_LOGIN "));

            s.Run("call PanelTutorial.OnButtonOkStep6Clicked", "frames 60", "hit " + HostSession.Player + " PanelTutorial.MarkedGoal1", "frames 120");
            Assert.Equal("Shot", s.Get("CardManager.mCurrentCardType"));
            s.Run("click CardManager.CardProperties.0", "frames 200");
            AssertStep(s, 7);
            // Reaching step 7 sets the pref to 1.
            Assert.Equal(1, PlayerPrefs.GetInt("FIRST_LOGIN "));

            s.Run("call PanelTutorial.OnButtonOkStep7Clicked", "frames 60");
            Assert.Equal("MainMenu", s.Get("MainGameManager.currentState"));
            // The last OK unfreezes time and returns to the main menu.
            Assert.Equal("1", s.Get("Time.timeScale"));
            Assert.Equal("False", s.Get("WebConnection.FirstLogin"));
            foreach (string mode in mModes)
            {
                s.Run("call MenuButtonEvents.Button" + mode, "frames 30");
                Assert.Equal(mode, s.Get("WebConnection.GameType"));
            }
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void AShotInTheCrossStepRepeatsTheStep()
    {
        using (var s = new HostSession())
        {
            s.Run("call MenuButtonEvents.ButtonTraining");
            ToTheCrossStep(s);
            // Without the steering, after 150 frames the card offered is Shot instead of
            // CrossBall.
            s.Run("call PanelTutorial.OnButtonOkStep5Clicked", "frames 150");
            Assert.Equal("Shot", s.Get("CardManager.mCurrentCardType"));
            s.Run("click CardManager.CardProperties.0", "frames 200");
            // Using that card keeps the step at CrossBall: the step 6 panel stays closed, time
            // runs, and the first login stays unmarked.
            Assert.Equal("CrossBall", s.Get("PanelTutorial.TutorialStep"));
            Assert.Equal("False", s.Get("PanelTutorial.TutorialObjects.6.activeSelf"));
            Assert.Equal("1", s.Get("Time.timeScale"));
            Assert.Equal(0, PlayerPrefs.GetInt("FIRST_LOGIN "));
            s.AssertNoExceptions();
        }
    }

    /// <summary>From the training's load: control choice, the cones, the cup, the defender and his trick card, up to the cross step.</summary>
    private static void ToTheCrossStep(HostSession s)
    {
        // 110 frames give the training scene time to load.
        s.Run("frames 110");
        Assert.Equal("TrainingMode", s.Get("IngameManager.CurrentGameMode"));
        AssertStep(s, 1);
        s.Run("call PanelTutorial.OnButtonOkStep1Clicked", "frames 40");
        // Step 1's OK opens step 0, the choice of controls.
        AssertStep(s, 0);
        s.Run("call PanelTutorial.OnArrowControllerClicked", "frames 30", "hit " + HostSession.Player + " KoniEntry");
        // The arrow controller sets the player's input to Touch.
        Assert.Equal("Touch", s.Get(HostSession.Player + ".InputTypes"));
        AssertStep(s, 2);
        s.Run("call PanelTutorial.OnButtonOkStep2Clicked", "frames 60", "hit " + HostSession.Player + " KoniExit");
        AssertStep(s, 3);
        s.Run("call PanelTutorial.OnButtonOkStep3Clicked", "frames 20", "hit " + HostSession.Player + " PanelTutorial.TrainingCup", "frames 140");
        AssertStep(s, 4);
        s.Run("call PanelTutorial.OnButtonOkStep4Clicked", "frames 60");
        // Step 4's OK shows in-game panel 1, whose first card is clicked next.
        Assert.Equal("True", s.Get("IngameUIManager.Panels.1.activeSelf"));
        s.Run("click CardManager.CardProperties.0", "frames 210");
        AssertStep(s, 5);
    }

    /// <summary>The step's panel is open and time is frozen until its button.</summary>
    private static void AssertStep(HostSession s, int step)
    {
        Assert.Equal("True", s.Get("PanelTutorial.TutorialObjects." + step + ".activeSelf"));
        Assert.Equal("0", s.Get("Time.timeScale"));
    }

}
