/*
 * Builds the lobby scene in code: a camera, a SoundManager whose clip arrays are sized from the
 * sound enums, the LobbyManager and FacebookManager, and a Menu object that carries
 * MainGameManager, MenuUIManager and their helpers. All menu panels are created under one Canvas
 * and stored in MenuUIManager's fields. Build runs top to bottom, and its private helpers wire the
 * character selection and give animated buttons their clips. The ShopItem, SoundManager and
 * RankingElement objects are filled and passed to EngineHost.MakePrefab. CupModePanel is public so
 * that the in-game scene builds its cup screen the same way.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// scnLobby (build index 0): the boot object, the menu managers and their panels.
/// </summary>
public static class LobbyScene
{
    public static void Build()
    {
        var camera = SceneWiring.Create("Main Camera", null, typeof(Camera));
        // Unity's Camera.main returns the enabled camera with this tag, so any code that reaches
        // the lobby camera through Camera.main depends on it.
        camera.tag = "MainCamera";

        var soundManager = SceneWiring.Add<SoundManager>("SoundManager");
        // Each array is as long as its enum has values (see Assets below), so a sound enum value
        // cast to int indexes its clip, provided the enum's values run 0 to n-1 without gaps.
        soundManager.MenuSoundsAudioClips = Assets<AudioClip>(typeof(MenuSoundTypes));
        soundManager.BackgroundSoundsAudioClips = Assets<AudioClip>(typeof(BackgroundSoundTypes));
        soundManager.AtmosphereSoundsAudioClips = Assets<AudioClip>(typeof(AtmosphereSoundTypes));
        soundManager.SupportSoundsAudioClips = Assets<AudioClip>(typeof(SupportSoundTypes));
        soundManager.PlayerInteractionSoundsAudioClips = Assets<AudioClip>(typeof(PlayerInteractions));
        soundManager.FanSoundsAudioClips = Assets<AudioClip>(typeof(FanSoundTypes));

        var lobby = SceneWiring.Add<LobbyManager>("LobbyManager");
        lobby.SoundManager = soundManager;
        SceneWiring.Add<FacebookManager>("FacebookManager");

        // The MainGameManager added here is the one this scene builds, so
        // MainGameManager.Instance, which looks one up with FindObjectOfType, resolves to this
        // object.
        var menu = SceneWiring.Create("Menu", null, typeof(MainGameManager), typeof(MenuUIManager), typeof(MenuButtonEvents),
            typeof(SocialManager), typeof(AnimationMethods), typeof(NativeImageSharer));
        var ui = menu.GetComponent<MenuUIManager>();
        Transform canvas = SceneWiring.Create("Canvas", menu.transform).transform;

        ui.PanelSettings = SceneWiring.Panel<PanelSettings>(canvas);
        ui.PanelNotEnoughCard = SceneWiring.Panel<PanelNotEnoughCard>(canvas);
        ui.PanelSkillCardShop = SceneWiring.Panel<SkillCardShop>(canvas);
        // The shop item is filled and made a prefab right away, because the scene-wide Fill at the
        // end of Build does not list it.
        ui.PanelSkillCardShop.ShopItemPrefab = SceneWiring.Add<ShopItemProperty>("ShopItem");
        SceneWiring.Fill(ui.PanelSkillCardShop.ShopItemPrefab.gameObject);
        EngineHost.MakePrefab(ui.PanelSkillCardShop.ShopItemPrefab.gameObject);
        ui.PanelMenuUnlock = SceneWiring.Panel<PanelMenuUnlock>(canvas);
        ui.PanelMenuUnlock.CancelButtons = new[] { SceneWiring.Add<Button>("CancelButton", ui.PanelMenuUnlock.transform) };
        ui.PanelExitGame = SceneWiring.Panel<PanelExitGame>(canvas);
        // The exit popup's Panel field points at the panel's own CanvasGroup property, not at a
        // separate object.
        ui.PanelExitGame.Panel = ui.PanelExitGame.CanvasGroup;
        ui.PanelCredits = SceneWiring.Panel<PanelCredits>(canvas);
        ui.PanelName = SceneWiring.Panel<PanelName>(canvas);
        ui.PanelName.CloseButton = SceneWiring.Add<Button>("CloseButton", ui.PanelName.transform);
        ui.PanelName.CloseButton.interactable = false;
        ui.PanelLoading = SceneWiring.Panel<LoadingTips>(canvas);
        // LoadingTips.Open calls GetComponent<Animation>().Play() on this object, so it needs an
        // Animation here that holds the Loading clip; without one the lookup gives null.
        SceneWiring.Animated(ui.PanelLoading.gameObject, "Loading");

        ui.MenuPlayerProperties = SceneWiring.Panel<MenuPlayerProperties>(canvas);
        ui.MenuPlayerProperties.NameLabels = SceneWiring.Children<Text>(ui.MenuPlayerProperties.transform, "NameLabel", 1);
        ui.MenuPlayerProperties.LevelLabels = SceneWiring.Children<Text>(ui.MenuPlayerProperties.transform, "LevelLabel", 1);
        ui.MenuPlayerProperties.TotalSkillCardLabels = SceneWiring.Children<Text>(ui.MenuPlayerProperties.transform, "SkillCardLabel", 1);
        ui.MenuPlayerProperties.TotalThrophyLabels = SceneWiring.Children<Text>(ui.MenuPlayerProperties.transform, "TrophyLabel", 1);
        ui.MenuPlayerProperties.XpBars = SceneWiring.Children<Slider>(ui.MenuPlayerProperties.transform, "XpBar", 1);

        ui.PanelBallChests = SceneWiring.Panel<PanelBallChests>(canvas);
        ui.PanelBallChests.BallChests = SceneWiring.Children<BallChest>(ui.PanelBallChests.transform, "BallChest", 6);
        // Each threshold is a pair, and the silver and gold pairs meet end to start: skill cards
        // 10–30 and then 30–60, trophies 1–5 and then 5–10.
        ui.PanelBallChests.SilverSkillCardGainThreshold = new Vector2(10, 30);
        ui.PanelBallChests.GoldSkillCardGainThreshold = new Vector2(30, 60);
        ui.PanelBallChests.SilverThrophyGainThreshold = new Vector2(1, 5);
        ui.PanelBallChests.GoldThrophyGainThreshold = new Vector2(5, 10);

        ui.PanelCupMode = CupModePanel(canvas);

        ui.PanelShare = SceneWiring.Panel<PanelShare>(canvas);
        ui.PanelShare.ShareButton = SceneWiring.Add<Button>("ShareButton", ui.PanelShare.transform);
        SceneWiring.Add<Text>("Label", ui.PanelShare.ShareButton.transform);

        ui.PanelProfile = SceneWiring.Panel<PanelProfile>(canvas);
        // One toggle per character, so toggle i lines up with character id i.
        ui.PanelProfile.CharToggles = SceneWiring.Children<Toggle>(ui.PanelProfile.transform, "CharToggle", Scenes.CharacterCount);

        // The ranking row is built with no parent, and at the end of Build it is filled and passed
        // to MakePrefab. PanelRankings therefore holds a standalone row object, not a child of the
        // canvas.
        var rankingElement = SceneWiring.Create("RankingElement", null, typeof(LayoutElement), typeof(RankingElement));
        ui.PanelRankings = SceneWiring.Panel<PanelRankings>(canvas);
        ui.PanelRankings.RankingElement = rankingElement.GetComponent<RankingElement>();

        ui.BlinkEyes = SceneWiring.Animated(SceneWiring.Create("BlinkEyes", canvas, typeof(BlinkEyes)), "Blink").GetComponent<BlinkEyes>();
        ui.PhotoFlash = SceneWiring.Animated(SceneWiring.Create("PhotoFlash", canvas, typeof(PhotoFlash)), "Flash").GetComponent<PhotoFlash>();
        ui.ButtonRunToGoal = AnimatedButton(canvas, "ButtonRunToGoal");
        ui.ButtonTimeAttack = AnimatedButton(canvas, "ButtonTimeAttack");
        ui.ButtonTakeTheCup = AnimatedButton(canvas, "ButtonTakeTheCup");
        ui.ButtonProfile = AnimatedButton(canvas, "ButtonProfile");
        // SidePanel passes its own clip names. The other buttons pass none, so each gets a single
        // clip named after itself.
        ui.SidePanel = AnimatedButton(canvas, "SidePanel", "SidePanelOpen", "SidePanelClose");

        BuildCharacterSelection(ui, canvas);

        // Only top-level objects are listed here. The Canvas and its panels sit under menu, and
        // the ShopItem was filled earlier.
        SceneWiring.Fill(camera, lobby.gameObject, menu, soundManager.gameObject, rankingElement);
        EngineHost.MakePrefab(soundManager.gameObject);
        EngineHost.MakePrefab(rankingElement);
    }

    /// <summary>Character select (one model and one shop tile per character, index = id) and the kit panel.</summary>
    private static void BuildCharacterSelection(MenuUIManager ui, Transform canvas)
    {
        var select = SceneWiring.Panel<PanelCharacterSelection>(canvas);
        ui.PanelCharacterSelect = select;
        select.CharPrefabs = SceneWiring.Children<MenuCharacter>(select.transform, "MenuCharacter", Scenes.CharacterCount);
        foreach (MenuCharacter character in select.CharPrefabs)
        {
            // Array.IndexOf returns the first match, so each model's Id equals its slot as long as
            // the array holds distinct objects (the third model gets Id 2).
            character.Id = Array.IndexOf(select.CharPrefabs, character);
            // Each character gets one material per forma, and its body starts on forma 0.
            // FormaCount must therefore be at least 1, or indexing FormaMaterials[0] throws.
            character.FormaMaterials = SceneWiring.Assets<Material>(Scenes.FormaCount);
            character.BodyMesh = SceneWiring.Add<SkinnedMeshRenderer>("Body", character.transform);
            character.BodyMesh.material = character.FormaMaterials[0];
            character.Anim = character.gameObject.AddComponent<Animator>();
            character.Anim.AddState("ShowName", 2f, new MenuShowNameState());
        }
        // Shop tiles are created with the same count as the models, so tile i belongs to character
        // i.
        select.CharMarkets = SceneWiring.Children<CharacterMarketProperty>(select.transform, "CharMarket", Scenes.CharacterCount);

        ui.PanelCustomize = SceneWiring.Add<CharacterCustomization>("PanelCustomize", canvas);
        ui.PanelCustomize.NameLabels = SceneWiring.Children<Text>(ui.PanelCustomize.transform, "NameLabel", 1);
        ui.PanelCustomize.NumberLabels = SceneWiring.Children<Text>(ui.PanelCustomize.transform, "NumberLabel", 1);
        // One forma row per forma, the same count as each character's FormaMaterials.
        ui.PanelCustomize.FormaProperties = SceneWiring.Children<FormaProperty>(ui.PanelCustomize.transform, "Forma", Scenes.FormaCount);
    }

    /// <summary>The cup's season screen (the menu's and the match's): six teams and three goal targets.</summary>
    public static PanelCupMode CupModePanel(Transform parent)
    {
        // Shared by the lobby and the in-game canvas, so both cup screens get six team rows and
        // three goal-count texts in the same order.
        var panel = SceneWiring.Panel<PanelCupMode>(parent);
        panel.SeasonItems = SceneWiring.Children<TeamInfoPanel>(panel.transform, "Team", 6);
        panel.MinGoalCountTexts = SceneWiring.Children<Text>(panel.transform, "MinGoalCount", 3);
        return panel;
    }

    /// <summary>One blank asset per value of an enum (clip arrays are indexed by the sound enums).</summary>
    private static T[] Assets<T>(Type enumType) where T : UnityEngine.Object
    {
        // For example, an enum with five values gives an array of five blank assets, indexed 0 to
        // 4.
        return SceneWiring.Assets<T>(Enum.GetValues(enumType).Length);
    }

    private static RectTransform AnimatedButton(Transform parent, string name, params string[] clips)
    {
        var button = SceneWiring.Create(name, parent, typeof(RectTransform));
        // With no clip names, the button's own name becomes its one clip (ButtonProfile gets a
        // "ButtonProfile" clip).
        SceneWiring.Animated(button, clips.Length > 0 ? clips : new[] { name });
        // The cast relies on the RectTransform type passed to Create; if the transform were a
        // plain Transform, the cast would throw InvalidCastException.
        return (RectTransform)button.transform;
    }
}
