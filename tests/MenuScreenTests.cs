/*
 * Exercises the menu screens without starting a match: each test drives a HostSession with call,
 * click, type, key, mouse and touch commands and reads state back by path. Tests of persistence
 * keep the first session's DataPath and open a second HostSession on that folder, so whatever the
 * first saved must load back in the second. HostSession.SaveFolder prepares such a folder
 * beforehand from a JSON fragment. The menu's flow is followed through
 * MainGameManager.currentState, and panels are seen as shown or hidden through their CanvasGroup
 * alpha. Yaw reads the rotation of the menu character model.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu's own screens: characters, kits, shirt name and number, photo and share, profile, settings.</summary>
public class MenuScreenTests
{
    [Fact]
    public void BuyingACharacterTakesTheCostAndStaysOwnedNextStart()
    {
        // Declared outside the using block so the second session can reopen the same save folder.
        string dataPath;
        using (var s = new HostSession())
        {
            dataPath = s.DataPath;
            s.Run("call MenuButtonEvents.ButtonCharacterSelection", "frames 2",
                "call PanelCharacterSelection.OnSelectCharacter 1", "call PanelCharacterSelection.OnUnlockCharacter", "frames 2");
            // 500 starting skill cards less character 1's price leave 200, so that character costs
            // 300.
            Assert.Equal("200", s.Get("WebConnection.CharacterSkillPoint"));
            // One flag per character; index 1 is now set beside the default character 0.
            Assert.Equal("[1, 1, 0, 0]", s.Get("WebConnection.BoughtCharacters"));
            Assert.Equal("True", s.Get("PanelCharacterSelection.PlayGameButton.interactable"));
            s.AssertNoExceptions();
        }
        using (var s = new HostSession(dataPath))
        {
            s.Run("call MenuButtonEvents.ButtonCharacterSelection", "frames 2");
            Assert.Equal("[1, 1, 0, 0]", s.Get("WebConnection.BoughtCharacters"));
            Assert.Equal("Speedy", s.Get("WebConnection.CharacterItemPicked.Name"));
            // After the restart the picked character is still Speedy, id 1.
            Assert.Equal("2", s.Get("WebConnection.CharacterItemPicked.State"));
            Assert.Equal("1", s.Get("PanelCharacterSelection.SelectedChar.Id"));
            // The #1 and #3 suffixes pick a CharacterMarketProperty by index: the lock overlay is
            // hidden on bought character 1 and still shown on character 3.
            Assert.Equal("0", s.Get("CharacterMarketProperty#1.LockCanvasGroup.alpha"));
            Assert.Equal("1", s.Get("CharacterMarketProperty#3.LockCanvasGroup.alpha"));
        }
    }

    [Fact]
    public void TooFewCardsForACharacterOpensThePanelThatLeadsToTheShopAndBack()
    {
        using (var s = new HostSession())
        {
            s.Run("call MenuButtonEvents.ButtonCharacterSelection", "frames 2",
                "call PanelCharacterSelection.OnSelectCharacter 3", "call PanelCharacterSelection.OnUnlockCharacter");
            Assert.Equal("NotEnoughCard", s.Get("MainGameManager.currentState"));
            Assert.Equal("1", s.Get("PanelNotEnoughCard.CanvasGroup.alpha"));
            // Character 3 asks 700 while 500 are held, so nothing is spent and nothing bought.
            Assert.Equal("700", s.Get("PanelNotEnoughCard.RequiredCardText.text"));
            Assert.Equal("500", s.Get("WebConnection.CharacterSkillPoint"));
            Assert.Equal("[1, 0, 0, 0]", s.Get("WebConnection.BoughtCharacters"));

            s.Run("click PanelNotEnoughCard.ShopButton", "frames 2");
            Assert.Equal("SkillShop", s.Get("MainGameManager.currentState"));
            Assert.Equal("0", s.Get("PanelNotEnoughCard.CanvasGroup.alpha"));
            s.Run("call MenuButtonEvents.ButtonSkillShopBack", "frames 2");
            // Leaving the shop goes back to character selection, not to the panel that led there.
            Assert.Equal("CharacterSelect", s.Get("MainGameManager.currentState"));

            // Reopened and closed at once, the panel hands the menu back to character selection
            // with that screen visible.
            s.Run("call PanelCharacterSelection.OnUnlockCharacter", "click PanelNotEnoughCard.CloseButton");
            Assert.Equal("CharacterSelect", s.Get("MainGameManager.currentState"));
            Assert.Equal("0", s.Get("PanelNotEnoughCard.CanvasGroup.alpha"));
            Assert.Equal("1", s.Get("PanelCharacterSelection.CanvasGroup.alpha"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void DraggingTurnsTheModel()
    {
        using (var s = new HostSession())
        {
            s.Run("call MenuButtonEvents.ButtonCharacterSelection", "frames 2");
            // Yaw starts at 160 degrees.
            Assert.Equal("160", Yaw(s));
            s.Run("mouse 900 500 down", "touch 900,500,30,0", "frames 1");
            // One frame of the drag turns the model 24 degrees, from 160 to 136.
            Assert.Equal("136", Yaw(s));
            s.Run("frames 3", "mouse 900 500 up", "frames 3");
            // The model keeps turning over the next six frames, three with the button still down
            // and three after release, to 65.
            Assert.Equal("65", Yaw(s));
        }
    }

    [Fact]
    public void KitsArePreviewedBoughtThroughTheDialogAndTheChoiceIsKept()
    {
        string dataPath;
        using (var s = new HostSession())
        {
            dataPath = s.DataPath;
            s.Run("call MenuButtonEvents.ButtonCharacterSelection", "frames 2", "call MenuButtonEvents.ButtonCustomization",
                "call FormaProperty#2.OnClickForma");
            // Clicking a locked kit only previews it: the body wears Material2 and the purchase
            // button shows, but nothing is bought yet.
            Assert.Equal("Material2", s.Get("PanelCharacterSelection.SelectedChar.BodyMesh.material"));
            Assert.Equal("True", s.Get("MenuUIManager.ButtonPurchaseGo.activeSelf"));

            s.Run("call FormaProperty#2.ButtonPurchase");
            Assert.Equal("Unlock this kit for 150 skill cards?", s.Get("PanelMenuUnlock.DescText.text"));
            s.Run("click PanelMenuUnlock.CancelButtons.0");
            Assert.Equal("0", s.Get("PanelMenuUnlock.CanvasGroup.alpha"));
            Assert.Equal("500", s.Get("WebConnection.CharacterSkillPoint"));
            // Cancelling leaves both the 500 cards and the kit's Lock state untouched.
            Assert.Equal("Lock", s.Get("FormaProperty#2.CurrentState"));

            s.Run("call FormaProperty#4.OnClickForma", "call FormaProperty#4.ButtonPurchase");
            Assert.Equal("NotEnoughCard", s.Get("MainGameManager.currentState"));
            Assert.Equal("500", s.Get("PanelNotEnoughCard.RequiredCardText.text"));
            // Escape closes the not-enough-cards panel and returns to customization; one frame is
            // run before the state is read.
            s.Run("key Escape", "frames 1");
            Assert.Equal("Customization", s.Get("MainGameManager.currentState"));
            Assert.Equal("0", s.Get("PanelNotEnoughCard.CanvasGroup.alpha"));

            s.Run("call FormaProperty#2.ButtonPurchase", "click PanelMenuUnlock.UnlockButton");
            // 500 - 150 = 350, and the bought kit is selected at once.
            Assert.Equal("350", s.Get("WebConnection.CharacterSkillPoint"));
            Assert.Equal("Selected", s.Get("FormaProperty#2.CurrentState"));

            s.Run("call FormaProperty#1.OnClickForma", "call MenuButtonEvents.ButtonFormaSelection", "frames 2");
            Assert.Equal("CharacterSelect", s.Get("MainGameManager.currentState"));
            // Choosing kit 1 and confirming turns kit 2 from Selected into Purchased; the second
            // session finds kit 1 still chosen.
            Assert.Equal("Purchased", s.Get("FormaProperty#2.CurrentState"));
            s.AssertNoExceptions();
        }
        using (var s = new HostSession(dataPath))
        {
            s.Run("call MenuButtonEvents.ButtonCharacterSelection", "frames 2", "call MenuButtonEvents.ButtonCustomization");
            Assert.Equal("Material1", s.Get("PanelCharacterSelection.SelectedChar.BodyMesh.material"));
            Assert.Equal("Selected", s.Get("FormaProperty#1.CurrentState"));
            Assert.Equal("Purchased", s.Get("FormaProperty#2.CurrentState"));
        }
    }

    [Fact]
    public void ShirtNameAndNumberAreSavedPerCharacterAndPutOnTheKit()
    {
        string dataPath;
        using (var s = new HostSession())
        {
            dataPath = s.DataPath;
            s.Run("type PanelName.NameField Kim", "click PanelName.CloseButton",
                "call MenuButtonEvents.ButtonCharacterSelection", "frames 2", "call MenuButtonEvents.ButtonCustomization");
            // mainTexture reads as the text printed on the kit; at first it is only the player
            // name typed into PanelName.
            Assert.Equal("Kim", s.Get("MenuCharacter#0.BodyMesh.material.mainTexture"));
            s.Run("call MenuButtonEvents.ButtonChangeNamePanel", "type CharacterCustomization.NameField Ada", "call CharacterCustomization.ChangeName",
                "call MenuButtonEvents.ButtonChangeNumberPanel", "type CharacterCustomization.NumberField 7", "call CharacterCustomization.ChangeNumber");
            Assert.Equal("Customization", s.Get("MainGameManager.currentState"));
            Assert.Equal("Ada", s.Get("CharacterCustomization.NameLabels.0.text"));
            Assert.Equal("7", s.Get("CharacterCustomization.NumberLabels.0.text"));
            Assert.Equal("Ada 7", s.Get("MenuCharacter#0.BodyMesh.material.mainTexture"));
            // The combined kit texture is written into the data folder as SC_FormaCombine0.png,
            // the 0 matching character 0 here and in the next test.
            Assert.True(File.Exists(Path.Combine(dataPath, "SC_FormaCombine0.png")));

            s.Run("call FormaProperty#1.OnClickForma");
            // Changing the kit keeps the name and number on it.
            Assert.Equal("Ada 7", s.Get("MenuCharacter#0.BodyMesh.material.mainTexture"));
            // A type command with no text clears the field; the empty shirt name falls back to the
            // player name Kim while 7 stays.
            s.Run("call MenuButtonEvents.ButtonChangeNamePanel", "type CharacterCustomization.NameField", "call CharacterCustomization.ChangeName");
            Assert.Equal("Kim", s.Get("CharacterCustomization.NameLabels.0.text"));
            Assert.Equal("Kim 7", s.Get("MenuCharacter#0.BodyMesh.material.mainTexture"));
            s.AssertNoExceptions();
        }
        using (var s = new HostSession(dataPath))
        {
            s.Run("call MenuButtonEvents.ButtonCharacterSelection", "frames 2", "call MenuButtonEvents.ButtonCustomization");
            // The second session finds the combined texture already saved and shows "Kim 7".
            Assert.Equal("True", s.Get("MenuCharacter#0.IsFormaCombineSaved"));
            Assert.Equal("Kim 7", s.Get("MenuCharacter#0.BodyMesh.material.mainTexture"));
            Assert.Equal("7", s.Get("CharacterCustomization.NumberLabels.0.text"));
            // Character 1 has no number: name and number are kept per character.
            Assert.Equal("", s.Get("MenuCharacter#1.FormaNumber"));
        }
    }

    /// <summary>Training (MenuButtonEvents.LoadTraining) focuses character 0 before the character screen was ever built.</summary>
    [Fact]
    public void TheKitTextIsMadeForACharacterFocusedBeforeTheCharacterScreen()
    {
        using (var s = new HostSession())
        {
            // SetCharacter runs straight after the session opens, before any screen, and must
            // still write the texture file.
            s.Run("call PanelCharacterSelection.SetCharacter 0");
            Assert.True(File.Exists(Path.Combine(s.DataPath, "SC_FormaCombine0.png")));
            Assert.Equal("True", s.Get("MenuCharacter#0.IsFormaCombineSaved"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void TheShowNameAnimationEndsInAScreenshotThatIsShared()
    {
        using (var s = new HostSession())
        {
            s.Run("call MenuButtonEvents.ButtonCharacterSelection", "frames 2", "call PanelCharacterSelection.ShowNameAnimation", "frames 2");
            Assert.Equal("ShowName", s.Get("MenuCharacter#0.Anim.CurrentStateName"));
            // The screenshot button is disabled while the animation plays and enabled again once
            // the screenshot is taken.
            Assert.Equal("False", s.Get("PanelCharacterSelection.ScreenshotButton.interactable"));
            // 64 frames in all, about 2.1 s, reach the point where Screenshot.png is saved and the
            // share panel opens.
            s.Run("frames 62");
            string path = Path.Combine(s.DataPath, "Screenshot.png");
            Assert.True(File.Exists(path));
            Assert.Equal(path, s.Get("WebConnection.LastScreenShotPath"));
            Assert.Equal("1", s.Get("PanelShare.CanvasGroup.alpha"));
            Assert.Equal("True", s.Get("PanelCharacterSelection.ScreenshotButton.interactable"));

            s.Run("click PanelShare.ShareButton");
            // The share goes through an AndroidJavaObject call that shows up in the session log,
            // so the test matches that line with the screenshot path.
            Assert.Contains("AndroidJavaObject NativeSharer.Call ShareImage " + path, s.Log);
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void TheProfileShowsThePlayerAndEachCharactersSavedStatistics()
    {
        // SaveFolder gives the folder both sessions below open, starting from the saved integer in
        // this fragment.
        string dataPath = HostSession.SaveFolder("\"Ints\":{\"FIRST_LOGIN \":1}");
        using (var s = new HostSession(dataPath))
        {
            // The first session plays a whole match from the menu, taking a pickup for the trophy,
            // and asserts nothing itself; the profile in the second session reads what it saved.
            s.Run("type PanelName.NameField Kim", "click PanelName.CloseButton", "call MenuButtonEvents.ButtonRunToGoal", "frames 30",
                "call MenuButtonEvents.ButtonPlay", "frames 130", "hit CharacterManager.PlayerMovement RunToGoalPickup.mInUsePickups.0", "frames 400");
        }
        using (var s = new HostSession(dataPath))
        {
            s.Run("call MenuButtonEvents.ButtonProfile", "frames 30");
            Assert.Equal("Profile", s.Get("MainGameManager.currentState"));
            Assert.Equal("Kim", s.Get("MenuPlayerProperties.NameLabels.0.text"));
            // Level 2 shows the match above completed level 1.
            Assert.Equal("2", s.Get("MenuPlayerProperties.LevelLabels.0.text"));
            Assert.Equal("Standard", s.Get("PanelProfile.CharNameText.text"));
            Assert.Equal("1", s.Get("PanelProfile.GainedTrophyText.text"));
            // Any non-zero run distance passes.
            Assert.NotEqual("0", s.Get("PanelProfile.RunDistanceText.text"));

            s.Run("call PanelProfile.OnSelectCharacter 1");
            Assert.Equal("Speedy", s.Get("PanelProfile.CharNameText.text"));
            // Statistics are kept per character: Speedy, never played, has no trophy.
            Assert.Equal("0", s.Get("PanelProfile.GainedTrophyText.text"));
            s.AssertNoExceptions();
        }
    }

    /// <summary>The match scene is not built yet: the control type is checked as PlayerMovement takes it (the saved key and the event).</summary>
    [Fact]
    public void SettingsKeepSoundMusicAndControlsAndOpenTheCredits()
    {
        string dataPath;
        using (var s = new HostSession())
        {
            dataPath = s.DataPath;
            // -1 means the event has not fired; the handler overwrites it with the value it
            // receives.
            int changedTo = -1;
            s.Run("call MenuButtonEvents.ButtonSettings", "frames 2");
            s.Find<PanelSettings>().OnChangeInput += value => changedTo = value;
            Assert.Equal("True", s.Get("PanelSettings.SoundToggle.isOn"));
            s.Run("call PanelSettings.ToggleSound", "call PanelSettings.ToggleMusic", "call PanelSettings.SelectInputType Touch");
            Assert.Equal("False", s.Get("PanelSettings.SoundToggle.isOn"));
            Assert.Equal("0", s.Get("WebConnection.SoundManager.MenuSound.volume"));
            Assert.Equal("0", s.Get("WebConnection.SoundManager.BackgroundSound.volume"));
            // The event delivered the Touch value as an int.
            Assert.Equal((int)InputTypes.Touch, changedTo);

            s.Run("call MenuUIManager.OpenPanelCredits");
            Assert.Equal("Credits", s.Get("MainGameManager.currentState"));
            s.Run("click PanelCredits.CloseButton");
            Assert.Equal("Settings", s.Get("MainGameManager.currentState"));
            Assert.Equal("0", s.Get("PanelCredits.CanvasGroup.alpha"));
            // Escape closes the credits just as the close button does.
            s.Run("call MenuUIManager.OpenPanelCredits", "key Escape", "frames 1");
            Assert.Equal("Settings", s.Get("MainGameManager.currentState"));
            Assert.Equal("0", s.Get("PanelCredits.CanvasGroup.alpha"));
            s.AssertNoExceptions();
        }
        using (var s = new HostSession(dataPath))
        {
            // Read before any command: the saved sound setting is already in effect when the
            // session opens.
            Assert.Equal("0", s.Get("WebConnection.SoundManager.MenuSound.volume"));
            // The saved InputType key reads 1 after Touch was chosen in the first session.
            Assert.Equal(1, PlayerPrefs.GetInt("InputType", 0));
            s.Run("call MenuButtonEvents.ButtonSettings", "frames 2");
            Assert.Equal("False", s.Get("PanelSettings.MusicToggle.isOn"));
            s.Run("call PanelSettings.ToggleMusic");
            // Turning music back on restores the background volume to 1.
            Assert.Equal("1", s.Get("WebConnection.SoundManager.BackgroundSound.volume"));
            Assert.Equal("True", s.Get("PanelSettings.MusicToggle.isOn"));
        }
    }

    private static string Yaw(HostSession s)
    {
        // Rounded to whole degrees and compared as text, so small float error in eulerAngles does
        // not fail the checks.
        return Math.Round(s.Find<MenuCharacter>().transform.eulerAngles.y).ToString();
    }
}
