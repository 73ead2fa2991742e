/*
 * Checks what the start does: offline login, game data loaded from the bundled files or from a
 * server, menu navigation, the name prompt, external links and the exit popup. The network tests
 * create a session with no warm-up frames, set InternetReachability and WebConnection.ServerUrl,
 * and then drive the frames themselves, so the download runs against the chosen server. Saved data
 * is checked by reopening a session on the first session's DataPath.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The start: boot into the menu, the game data, menu navigation, player name, links, exit dialog.</summary>
public class StartTests
{
    [Fact]
    public void BootsOfflineIntoTheMainMenu()
    {
        // Sixty warm-up frames let the offline start finish login, push registration, data
        // loading, store registration and music.
        using (var s = new HostSession(warmUpFrames: 60))
        {
            Assert.Contains("Login : True", s.Log);
            Assert.Contains(s.Log, l => l.StartsWith("Push: registered app"));
            // Counts from the bundled data.
            Assert.Contains("Game data loaded: 4 characters, 5 shop items, 12 teams", s.Log);
            Assert.Contains("skillcards_50", Store.AppStore.RegisteredProducts);
            Assert.Equal("True", s.Get("WebConnection.SoundManager.BackgroundSound.isPlaying"));
            Assert.Equal("MainMenu", s.Get("MainGameManager.currentState"));
            // No name has been saved yet, so the name panel is shown.
            Assert.Equal("1", s.Get("PanelName.CanvasGroup.alpha"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void DownloadsTheDataSavesItAndReadsTheSavedCopyNextStart()
    {
        string dataPath;
        string url;
        // A static file server of the bundled JSON files, with one changed value.
        using (var server = HostSession.Serve(path => System.Text.Encoding.UTF8.GetBytes(HostSession.Bundled(Path.GetFileName(path))
            .Replace("\"SkillCost\": 300", "\"SkillCost\": 77")), out url))
        {
            // With no warm-up frames, reachability and ServerUrl are set before the start checks
            // them.
            using (var s = new HostSession(warmUpFrames: 0))
            {
                dataPath = s.DataPath;
                EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                WebConnection.ServerUrl = url;
                // Waits up to 150 frames of 20 ms each for FormaPrice.json to be saved, then runs
                // 250 more frames for the start to reach the main menu.
                for (int i = 0; i < 150 && !File.Exists(Path.Combine(dataPath, "FormaPrice.json")); i++)
                {
                    EngineHost.Frame();
                    Thread.Sleep(20);
                }
                s.Run("frames 250");
                Assert.Equal("MainMenu", s.Get("MainGameManager.currentState"));
                // The value 77 shows that the downloaded copy is in use rather than the bundled
                // 300.
                Assert.Equal("77", s.Get("WebConnection.CharacterItem.1.SkillCost"));
                Assert.DoesNotContain(s.Log, l => l.StartsWith("Dwn - failed"));
                s.AssertNoExceptions();
            }
        }
        using (var s = new HostSession(dataPath))
        {
            // With no server at the next start, the saved copy is read.
            Assert.Equal("77", s.Get("WebConnection.CharacterItem.1.SkillCost"));
        }
    }

    [Fact]
    public void UnreachableServerFallsBackToTheBundledDataAfterTheWatchdog()
    {
        using (var s = new HostSession(warmUpFrames: 0))
        {
            EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            string url;
            // Starting a server and stopping it at once gives an address where nothing answers.
            HostSession.Serve(path => null, out url).Stop();
            WebConnection.ServerUrl = url;
            // By 240 frames the watchdog has given up and the bundled data is loaded.
            s.Run("frames 240");
            Assert.Equal("MainMenu", s.Get("MainGameManager.currentState"));
            Assert.Equal("4", s.Get("WebConnection.CharacterItem.Count"));
            // Nothing was downloaded, so nothing was saved.
            Assert.False(File.Exists(Path.Combine(s.DataPath, "Characters.json")));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void ComingBackToTheLobbyKeepsFourCharacters()
    {
        using (var s = new HostSession())
        {
            // Loading the lobby again must not add the characters a second time.
            s.Run("call SceneManager.LoadScene scnLobby", "frames 5");
            Assert.Equal("MainMenu", s.Get("MainGameManager.currentState"));
            Assert.Equal("4", s.Get("WebConnection.CharacterItem.Count"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void ButtonsAndTheBackKeyMoveBetweenTheScreens()
    {
        using (var s = new HostSession())
        {
            // Each pair is a command and the state it must reach after 20 frames; Escape steps
            // back one screen, and the shop returns to whichever screen opened it.
            var steps = new[]
            {
                ("call MenuButtonEvents.ButtonSettings", "Settings"),
                ("call MenuUIManager.OpenPanelCredits", "Credits"),
                ("key Escape", "Settings"),
                ("key Escape", "MainMenu"),
                ("call MenuButtonEvents.ButtonRunToGoal", "CharacterSelect"),
                ("call MenuButtonEvents.ButtonCustomization", "Customization"),
                ("call MenuButtonEvents.ButtonChangeNamePanel", "ChangeName"),
                ("key Escape", "Customization"),
                ("call MenuButtonEvents.ButtonChangeNumberPanel", "ChangeNumber"),
                ("call MenuButtonEvents.ButtonChangeNumberBack", "Customization"),
                ("call MenuButtonEvents.ButtonEnterShop", "SkillShop"),
                ("key Escape", "Customization"),
                ("key Escape", "CharacterSelect"),
                ("call MenuButtonEvents.ButtonEnterShop", "SkillShop"),
                ("call MenuButtonEvents.ButtonSkillShopBack", "CharacterSelect"),
                ("call MenuButtonEvents.ButtonCharSelectionBack", "MainMenu"),
                ("call MenuButtonEvents.ButtonProfile", "Profile"),
                ("key Escape", "MainMenu"),
                ("call MenuButtonEvents.ButtonBallChest", "BallChests"),
                ("call MenuButtonEvents.ButtonMainMenu", "MainMenu"),
                ("call MenuButtonEvents.ButtonCupMode", "CupMode"),
                ("call MenuButtonEvents.ButtonCupModeNext", "CharacterSelect"),
                ("key Escape", "MainMenu"),
                ("call MenuButtonEvents.ButtonTimeAttack", "CharacterSelect"),
            };
            foreach (var (command, state) in steps)
            {
                s.Run(command, "frames 20");
                // The message names the command that failed.
                Assert.True(state == s.Get("MainGameManager.currentState"), command + " should lead to " + state);
            }
            Assert.Equal("1", s.Get("PanelCharacterSelection.CanvasGroup.alpha"));
            Assert.Equal("0", s.Get("PanelSettings.CanvasGroup.alpha"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void TheNameIsAskedUntilOneIsSaved()
    {
        string dataPath;
        using (var s = new HostSession())
        {
            dataPath = s.DataPath;
            s.Run("call MenuButtonEvents.ButtonSettings", "frames 10");
            // The name panel hides on other screens and shows again on returning to the main menu.
            Assert.Equal("0", s.Get("PanelName.CanvasGroup.alpha"));
            s.Run("call MenuButtonEvents.ButtonMainMenu", "frames 10");
            // Closing with an empty field keeps the panel open.
            s.Run("type PanelName.NameField", "click PanelName.CloseButton");
            Assert.Equal("1", s.Get("PanelName.CanvasGroup.alpha"));
            // The "\s" in the typed text becomes a space, as the saved "Ada Kick" shows.
            s.Run("type PanelName.NameField Ada\\sKick", "click PanelName.CloseButton");
            Assert.Equal("0", s.Get("PanelName.CanvasGroup.alpha"));
        }
        using (var s = new HostSession(dataPath))
        {
            Assert.Equal("Ada Kick", s.Get("WebConnection.UserName"));
            // Once a name is saved, the panel stays closed at start.
            Assert.Equal("0", s.Get("PanelName.CanvasGroup.alpha"));
        }
    }

    [Fact]
    public void WebAndSocialButtonsOpenTheirAddresses()
    {
        using (var s = new HostSession())
        {
            foreach (string button in new[] { "SoccerClashWeb", "FollowFB", "FollowTwitter", "FollowInstagram", "FollowYoutube" })
                s.Run("call MenuButtonEvents.Button" + button);
            // Each button logs one OpenURL line.
            Assert.Equal(5, s.Log.Count(l => l.StartsWith("OpenURL: ")));
            Assert.Contains("OpenURL: fb://page/YOUR_FACEBOOK_PAGE_ID", s.Log);
        }
    }

    [Fact]
    public void TheExitDialogCancelsOrQuits()
    {
        using (var s = new HostSession())
        {
            // Escape on the main menu opens the exit popup.
            s.Run("key Escape", "frames 1");
            Assert.Equal("ExitPopup", s.Get("MainGameManager.currentState"));
            Assert.Equal("1", s.Get("PanelExitGame.Panel.alpha"));
            s.Run("call PanelExitGame.OnExitCancel");
            Assert.Equal("MainMenu", s.Get("MainGameManager.currentState"));
            Assert.Equal("0", s.Get("PanelExitGame.Panel.alpha"));
            s.Run("key Escape", "frames 1", "call PanelExitGame.OnExitApply");
            // Confirming asks the engine to quit, which EngineHost records.
            Assert.True(EngineHost.QuitRequested);
        }
    }



}
