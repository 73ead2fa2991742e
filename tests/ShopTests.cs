/*
 * Drives the menu through a HostSession to check ball chests, the skill-card shop with its store
 * purchases, and the rewarded video. Each test runs command strings ("call", "click", "frames")
 * and reads object fields back as strings with Get. Tests that check what is saved keep the
 * session's DataPath and open a second HostSession on it, so the second run reads what the first
 * one stored. Store payment and the advertisement's next result are static switches, so each test
 * sets them inside try and resets them in finally, leaving the defaults for the tests after it.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Ball chests, the skill-card shop with its store purchases, and the rewarded video.</summary>
public class ShopTests
{
    [Fact]
    public void ChestsWonFillTheSlotsAndOpenOnlyWhenTheirTimeIsUp()
    {
        // Kept outside the using block so the later sessions reopen the same saved data.
        string dataPath;
        using (var s = new HostSession())
        {
            dataPath = s.DataPath;
            // What a match's end saves (GameMode.SaveChestList), then the way back to the menu.
            PlayerPrefs.SetString("BallChestGainData", "[{\"ChestType\":3,\"GainCount\":2},{\"ChestType\":6,\"GainCount\":1}]");
            // Loading the lobby turns the saved gains into chest slots and deletes the gain key,
            // so the same chests cannot be granted twice.
            s.Run("call SceneManager.LoadScene scnLobby", "frames 5", "call MenuButtonEvents.ButtonBallChest", "frames 2");
            Assert.False(PlayerPrefs.HasKey("BallChestGainData"));
            // A new slot counts down from three hours; matching only the prefix leaves room for
            // the seconds the frames take.
            Assert.StartsWith("02:59:5", s.Get("BallChest#1.TimerText.text"));
            Assert.Equal("Gold", s.Get("BallChest#2.ChestType"));
            Assert.StartsWith("05:59:5", s.Get("BallChest#2.TimerText.text"));
            // Only three chests were gained, so the fourth slot stays empty with a blank timer.
            Assert.Equal("", s.Get("BallChest#3.TimerText.text"));
            // No chest has finished yet, so the ready indicator is hidden.
            Assert.Equal("False", s.Get("PanelBallChests.BallChestOpen.activeSelf"));

            // Clicking a chest whose time is not up keeps the chests screen and grants nothing, so
            // the skill points stay at the starting 500.
            s.Run("click BallChest#0", "frames 1");
            Assert.Equal("BallChests", s.Get("MainGameManager.currentState"));
            Assert.Equal("500", s.Get("WebConnection.CharacterSkillPoint"));

            // Three hours pass on the device clock before the next start.
            var slots = JsonConvert.DeserializeObject<BallChestProcess[]>(PlayerPrefs.GetString("BallChest"));
            // Only silver slots that already have an end time are moved three hours earlier, so
            // they read as finished at the next start while the gold slot still has time left.
            foreach (var slot in slots.Where(c => c.ChestType == ChestTypes.Silver && c.EndTime.HasValue))
                slot.EndTime = slot.EndTime.Value.AddHours(-3);
            // Written back before the session is disposed, because the second HostSession loads
            // its slots from this key.
            PlayerPrefs.SetString("BallChest", JsonConvert.SerializeObject(slots));
            s.AssertNoExceptions();
        }
        using (var s = new HostSession(dataPath))
        {
            // The finished chests switch the indicator on at start, before any menu is opened.
            Assert.Equal("True", s.Get("PanelBallChests.BallChestOpen.activeSelf"));
            // The gold chest is still running, so its slot cannot be clicked.
            Assert.Equal("False", s.Get("BallChest#2.IsInteractable"));
            s.Run("call MenuButtonEvents.ButtonBallChest", "frames 1", "click BallChest#0", "frames 1");
            Assert.Equal("BallGainInfo", s.Get("MainGameManager.currentState"));
            Assert.Equal("1", s.Get("PanelBallChests.GainInfoPanel.alpha"));
            // The rewards are random, so the test reads the amounts shown and checks them against
            // ranges: 10 to 30 cards and 1 to 5 trophies.
            int cards = int.Parse(s.Get("PanelBallChests.SkillCardText.text"));
            int trophies = int.Parse(s.Get("PanelBallChests.ThrophyText.text"));
            Assert.InRange(cards, 10, 30);
            Assert.InRange(trophies, 1, 5);
            // The totals are the starting 500 cards and 10 trophies plus what was shown; for
            // example, 17 cards shown gives 517.
            Assert.Equal((500 + cards).ToString(), s.Get("MenuPlayerProperties.TotalSkillCardLabels.0.text"));
            Assert.Equal((10 + trophies).ToString(), s.Get("WebConnection.CharacterTrophy"));
            // An opened slot has its end time cleared, which is serialised as "null".
            Assert.Equal("null", s.Get("PanelBallChests.BallChestData.0.EndTime"));
            // The indicator stays on because the second silver chest is still ready.
            Assert.Equal("True", s.Get("PanelBallChests.BallChestOpen.activeSelf"));

            s.Run("call PanelBallChests.CloseGainInfoPanel", "frames 1");
            Assert.Equal("BallChests", s.Get("MainGameManager.currentState"));
            // Opening the other ready chest leaves none ready, so the indicator goes off.
            s.Run("click BallChest#1", "frames 1");
            Assert.Equal("False", s.Get("PanelBallChests.BallChestOpen.activeSelf"));
            s.AssertNoExceptions();
        }
        using (var s = new HostSession(dataPath))
        {
            Assert.Equal("False", s.Get("PanelBallChests.BallChestOpen.activeSelf"));
            Assert.Equal("", s.Get("BallChest#0.TimerText.text"));
            // The gold timer is still near six hours, checked with a looser prefix because real
            // time passes between sessions.
            Assert.StartsWith("05:59:", s.Get("BallChest#2.TimerText.text"));
            // The chest rewards changed the skill points and saved them.
            Assert.NotEqual("500", s.Get("WebConnection.CharacterSkillPoint"));
        }
    }

    [Fact]
    public void TheShopListsEveryItemReturnsToItsOpenerAndAnUnpaidPurchaseGrantsNothing()
    {
        using (var s = new HostSession())
        {
            // The shop is entered from Customization, so its Back button must return there.
            s.Run("call MenuButtonEvents.ButtonCustomization", "frames 2", "call MenuButtonEvents.ButtonEnterShop", "frames 2");
            Assert.Equal("1", s.Get("SkillCardShop.CanvasGroup.alpha"));
            var items = s.Find<WebConnection>().ShopData.ShopItem;
            // One ShopItemProperty is created for each item in the loaded shop data.
            Assert.Equal(items.Count, EngineHost.FindAll(typeof(ShopItemProperty)).Count);
            for (int i = 0; i < items.Count; i++)
            {
                // Rows match the data by index: localised name, price, gain amount, a sprite
                // chosen by GainType (0 for skill cards, any other value for trophies), and the
                // logo.
                Assert.Equal(Localization.Localize(items[i].CardName), s.Get("ShopItemProperty#" + i + ".CardName.text"));
                Assert.Equal(items[i].Price, s.Get("ShopItemProperty#" + i + ".MoneyText.text"));
                Assert.Equal(items[i].GainAmount.ToString(), s.Get("ShopItemProperty#" + i + ".CostAmount.text"));
                Assert.Equal(items[i].GainType == 0 ? "SkillCardSprite" : "TrophyCardSprite", s.Get("ShopItemProperty#" + i + ".CostImage.sprite"));
                Assert.Equal(items[i].LogoName, s.Get("ShopItemProperty#" + i + ".ItemImage.sprite"));
            }

            // Without payment switched on, the store fails the purchase and logs it, and neither
            // total changes.
            s.Run("click ShopItemProperty#0", "click ShopItemProperty#3");
            Assert.Contains("OnPurchaseFailed: skillcards_50", s.Log);
            Assert.Equal("500", s.Get("WebConnection.CharacterSkillPoint"));
            Assert.Equal("10", s.Get("WebConnection.CharacterTrophy"));
            // Back returns to whichever screen opened the shop.
            s.Run("call MenuButtonEvents.ButtonSkillShopBack", "frames 1");
            Assert.Equal("Customization", s.Get("MainGameManager.currentState"));
            Assert.Equal("0", s.Get("SkillCardShop.CanvasGroup.alpha"));

            // Not enough cards for the fourth character: its panel leads to the shop and back.
            s.Run("call MenuButtonEvents.ButtonCharacterSelection", "frames 2", "call PanelCharacterSelection.OnSelectCharacter 3",
                "call PanelCharacterSelection.OnUnlockCharacter", "click PanelNotEnoughCard.ShopButton", "frames 1");
            // The not-enough-cards panel opens the shop, and Back from there returns to character
            // selection with its panel visible.
            Assert.Equal("SkillShop", s.Get("MainGameManager.currentState"));
            s.Run("call MenuButtonEvents.ButtonSkillShopBack", "frames 1");
            Assert.Equal("CharacterSelect", s.Get("MainGameManager.currentState"));
            Assert.Equal("1", s.Get("PanelCharacterSelection.CanvasGroup.alpha"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void APaidPurchaseGrantsTheItemsCardsOrTrophies()
    {
        string dataPath;
        using (var s = new HostSession())
        {
            dataPath = s.DataPath;
            // Makes the store complete purchases; the finally block turns this off again even if a
            // click throws.
            Store.AppStore.PayForTests(true);
            try
            {
                s.Run("call MenuButtonEvents.ButtonEnterShop", "frames 1", "click ShopItemProperty#1", "click ShopItemProperty#3");
            }
            finally
            {
                Store.AppStore.PayForTests(false);
            }
            // The two items together add 250 cards and 25 trophies to the starting 500 and 10.
            Assert.Equal("750", s.Get("MenuPlayerProperties.TotalSkillCardLabels.0.text"));
            Assert.Equal("35", s.Get("MenuPlayerProperties.TotalThrophyLabels.0.text"));
            s.AssertNoExceptions();
        }
        using (var s = new HostSession(dataPath))
        {
            // The purchase was saved, so the next start still shows 750.
            Assert.Equal("750", s.Get("WebConnection.CharacterSkillPoint"));
        }
    }

    [Fact]
    public void OnlyAVideoWatchedToTheEndGrantsSkillCards()
    {
        using (var s = new HostSession())
        {
            s.Run("call MenuButtonEvents.ButtonEnterShop", "frames 1");
            try
            {
                // A skipped and a failed video each press the watch button once; neither may grant
                // cards.
                foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
                {
                    Advertisement.NextResult = result;
                    s.Run("call SkillCardShop.ButtonWatchVideo");
                }
                Assert.Equal("500", s.Get("WebConnection.CharacterSkillPoint"));
            }
            finally
            {
                // Restores the default Finished result, which the next watch then uses.
                Advertisement.NextResult = ShowResult.Finished;
            }
            s.Run("call SkillCardShop.ButtonWatchVideo");
            Assert.Contains("Advertisement.Show video: Finished", s.Log);
            // A video watched to the end adds 50 cards, taking 500 to 550.
            Assert.Equal("550", s.Get("MenuPlayerProperties.TotalSkillCardLabels.0.text"));
            s.AssertNoExceptions();
        }
    }

}
