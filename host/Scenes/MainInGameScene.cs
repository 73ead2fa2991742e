/*
 * Builds the in-game scene in code. An IngameManager root also carries PlayGame,
 * RunMissionController, EffectManager and CameraController, and an inactive Match object holds the
 * camera, one player per character, the defenders and their spawners, the pickups, the keeper and
 * the in-game canvas. Build wires the root first, then the contents of Match, then BuildUI, which
 * creates the HUD, panels and mission lists and hands PlayGame its time texts. The three enemy
 * spawners and the three graphics settings go into IngameManager's arrays in one shared slot
 * order. The same defender objects are listed by every spawner.
 */
using System.Linq;
using Enemy;
using Player;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// scnMainInGame: the match root and clock; under "Match" (switched on by IngameManager once the
/// mode scene is in) the camera, the shadow decals, the four players, the defenders, the pickups, the
/// keeper and the UI.
/// </summary>
public static partial class MainInGameScene
{
    /// <summary>
    /// The number of defenders shared by all three spawners; the boss is built in addition to them.
    /// </summary>
    private const int mEnemyCount = 10;
    /// <summary>
    /// The number of spawn points under each player's EnemySpawn transform (see the layout in
    /// Player).
    /// </summary>
    private const int mSpawnPointCount = 33;

    public static void Build()
    {
        var root = SceneWiring.Create("IngameManager", null, typeof(IngameManager), typeof(PlayGame),
            typeof(RunMissionController), typeof(EffectManager), typeof(CameraController));
        var ingame = root.GetComponent<IngameManager>();
        ingame.Stadium = 140f;
        ingame.MatchObjects = SceneWiring.Create("Match", null);
        // Everything below is parented to Match, so in Unity this inactive state keeps all of it
        // inactive in the hierarchy until Match is switched on.
        ingame.MatchObjects.SetActive(false);
        Transform match = ingame.MatchObjects.transform;

        // The marked goal is a trigger box tagged MarkedGoal, made a prefab and handed to
        // RunMissionController. It has no parent, so switching Match on does not affect it.
        var markedGoal = SceneWiring.Create("MarkedGoal", null, typeof(BoxCollider));
        markedGoal.tag = "MarkedGoal";
        markedGoal.GetComponent<BoxCollider>().isTrigger = true;
        EngineHost.MakePrefab(markedGoal);
        root.GetComponent<RunMissionController>().MarkedGoalPrefab = markedGoal;
        // One ball particle per character, created under the root rather than under Match.
        root.GetComponent<EffectManager>().BallParticles = SceneWiring.Children<ParticleSystem>(root.transform, "BallParticle", Scenes.CharacterCount);
        Effects(root.GetComponent<EffectManager>());

        var camera = SceneWiring.Create("Main Camera", match, typeof(Camera), typeof(AmplifyMotionEffect), typeof(FollowCamera));
        camera.tag = "MainCamera";
        camera.GetComponent<FollowCamera>().CameraYAngles = new[] { 0f, 0.3f };
        camera.GetComponent<FollowCamera>().HappyAfterShotPaths = new[] { new Vector3(3f, 1.5f, 3f), new Vector3(3f, 1.5f, -3f) };
        // CameraController holds the camera under the inactive Match, so that camera only renders
        // once Match is switched on.
        root.GetComponent<CameraController>().FollowCamera = camera.GetComponent<Camera>();

        Striker(match);
        SceneWiring.Create("Decals", match, typeof(FastDecalsRenderer));
        var characters = SceneWiring.Add<CharacterManager>("CharacterManager", match);
        characters.StartPosition = SceneWiring.Create("StartPosition", match).transform;
        // Player i gets Id i, so Players[i].Id == i (Player2 sits at index 2).
        characters.Players = Enumerable.Range(0, Scenes.CharacterCount).Select(i => Player(i, match)).ToArray();

        var spawn = SceneWiring.Add<RunGoalEnemy>("RunGoalEnemy", match);
        // The defenders are named Enemy0 to Enemy9 and parented to the Run to Goal spawner. The
        // boss is a separate EnemyMovement outside this list.
        spawn.Enemies = Enumerable.Range(0, mEnemyCount).Select(i => Enemy("Enemy" + i, spawn.transform)).ToList();
        spawn.BossPlayer = Enemy("Boss", spawn.transform);
        var enemyGraphics = SceneWiring.Add<RunGoalEnemyGraphics>("RunGoalEnemyGraphics", match);
        // A single Formas entry with two face materials.
        enemyGraphics.FormaMaterials = new[] { new Formas { FormaFaceMaterials = SceneWiring.Assets<Material>(2) } };
        // Slot 1 is Time Attack's, slot 2 Cup mode's; their spawners move the same defenders.
        var timeAttackSpawn = SceneWiring.Add<TimeAttackEnemy>("TimeAttackEnemy", match);
        // ToList makes a new list for each spawner. Adding or removing entries in one list leaves
        // the others unchanged, while the EnemyMovement objects themselves stay shared.
        timeAttackSpawn.Enemies = spawn.Enemies.ToList();
        var cupSpawn = SceneWiring.Add<CupModeEnemy>("CupModeEnemy", match);
        cupSpawn.Enemies = spawn.Enemies.ToList();
        // The cup spawner reuses the Run to Goal boss object rather than building its own.
        cupSpawn.BossPlayer = spawn.BossPlayer;
        // Index 0 is the Run to Goal spawner. EnemyGraphicSettings below keeps the same order, so
        // each index pairs a spawner with its graphics.
        ingame.EnemySpawns = new EnemySpawn[] { spawn, timeAttackSpawn, cupSpawn };
        ingame.EnemyGraphicSettings = new EnemyGraphicSettings[] { enemyGraphics,
            SceneWiring.Add<TimeAttackEnemyGraphics>("TimeAttackEnemyGraphics", match), SceneWiring.Add<CupModeEnemyGraphics>("CupModeEnemyGraphics", match) };

        var pickups = SceneWiring.Add<RunToGoalPickup>("RunToGoalPickup", match);
        // Both pickup spawners use the same effort gain of 15.
        pickups.EffortGainValue = 15;
        // Run to Goal gets three pickup objects (Pickup0 to Pickup2), and Time Attack gets a
        // single one.
        pickups.PickupPrefabs = Enumerable.Range(0, 3).Select(i => Pickup("Pickup" + i, pickups.transform)).ToList();
        var timeAttackPickups = SceneWiring.Add<TimeAttackPickup>("TimeAttackPickup", match);
        timeAttackPickups.EffortGainValue = 15;
        timeAttackPickups.PickupPrefabs = new[] { Pickup("EffortPickup", timeAttackPickups.transform) }.ToList();

        Keeper(match);
        BuildUI(match, root.GetComponent<PlayGame>());
        SceneWiring.Fill(root, ingame.MatchObjects);
    }

    private static PlayerMovement Player(int id, Transform parent)
    {
        var player = SceneWiring.Create("Player" + id, parent, typeof(CharacterController), typeof(GraphicSelection),
            typeof(ShotSystem), typeof(PlayerMovement), typeof(CharacterShadow));
        player.tag = "Player";
        // The shadow decal is twice as long on x as on y (1 by 0.5).
        player.GetComponent<CharacterShadow>().DecalSize = new Vector2(1f, 0.5f);
        var movement = player.GetComponent<PlayerMovement>();
        movement.Id = id;
        movement.ShotSystem = player.GetComponent<ShotSystem>();
        movement.PlayerAnimator = PlayerModel(player.transform);
        // The shot threshold is the symmetric pair -15 and 15.
        movement.ShotThreshold = new Vector2(-15f, 15f);
        // The three targets lie on the player's local z axis at (i - 1) * 2: Target0 at z -2,
        // Target1 at the player's origin, and Target2 at z 2.
        movement.Targets = Enumerable.Range(0, 3).Select(i => Point("Target" + i, player.transform, new Vector3(0f, 0f, (i - 1) * 2f))).ToArray();
        movement.EnemySpawnTransform = SceneWiring.Create("EnemySpawn", player.transform).transform;
        for (int i = 0; i < mSpawnPointCount; i++)
        {
            // Points march ahead on x in steps of 4, from 20 for i 0 up to 148 for i 32. Their z
            // cycles through -24, -12, 0, 12 and 24 every five points, so SpawnPoint7 sits at (48,
            // 0, 0).
            Point("SpawnPoint" + i, movement.EnemySpawnTransform, new Vector3(20f + 4f * i, 0f, (i % 5 - 2) * 12f));
        }
        var graphics = player.GetComponent<GraphicSelection>();
        // Two ball materials; the forma materials below are one per forma, as in the lobby's
        // character models.
        graphics.BallMaterials = SceneWiring.Assets<Material>(2);
        graphics.FormaMaterials = SceneWiring.Assets<Material>(Scenes.FormaCount);
        return movement;
    }

    private static Transform Point(string name, Transform parent, Vector3 localPosition)
    {
        Transform point = SceneWiring.Create(name, parent).transform;
        // The position is local, so each point follows its parent (a player or its EnemySpawn
        // transform).
        point.localPosition = localPosition;
        return point;
    }

    private static EnemyMovement Enemy(string name, Transform parent)
    {
        var enemy = SceneWiring.Create(name, parent, typeof(CharacterController), typeof(Animator), typeof(EnemyMovement));
        enemy.tag = "Enemy";
        var movement = enemy.GetComponent<EnemyMovement>();
        // Running speed is twice walking speed (6 against 3).
        movement.moveSpeed = 3f;
        movement.runSpeed = 6f;
        return movement;
    }

    private static GameObject Pickup(string name, Transform parent)
    {
        var pickup = SceneWiring.Create(name, parent, typeof(BoxCollider), typeof(Animator), typeof(PickupProperties));
        // Pickups are tagged Pickup and get a BoxCollider.
        pickup.tag = "Pickup";
        return pickup;
    }

    /// <summary>The in-game canvas: HUD, cards, finish and not-enough-card panels, mission lists, fade.</summary>
    private static void BuildUI(Transform match, PlayGame playGame)
    {
        var ui = SceneWiring.Add<IngameUIManager>("Canvas", match);
        // The colors for completed and failed missions.
        ui.MissionSuccessColor = Color.green;
        ui.MissionFailColor = Color.red;
        var hud = SceneWiring.Create("HUD", ui.transform);
        var cards = SceneWiring.Create("Cards", ui.transform, typeof(CardManager));
        cards.GetComponent<CardManager>().CardContentParent = SceneWiring.Create("Content", cards.transform, typeof(RectTransform)).transform;
        // The finish panel gets the three finish clips; only the two Run to Goal clips get events
        // below.
        var finish = SceneWiring.Animated(SceneWiring.Create("FinishPanel", ui.transform, typeof(FinishGame)),
            "animFinishRtgSuccess", "animFinishRtgFail", "animFinishCupMode");
        // The Run to Goal clips' events: the level text and fan sound of a won or lost level.
        finish.GetComponent<Animation>().GetClip("animFinishRtgSuccess").AddEvent(new AnimationEvent { functionName = "LevelUpAnim", time = 0.25f });
        // Both events fire 0.25 s into their clip. Unity calls an AnimationEvent's function by
        // name on the components of the object that plays the clip, so a component on FinishPanel
        // must have methods with these names.
        finish.GetComponent<Animation>().GetClip("animFinishRtgFail").AddEvent(new AnimationEvent { functionName = "LevelUpFailAnim", time = 0.25f });
        // The HUD, cards, finish and not-enough-card panels are stored in this order in Panels.
        ui.Panels = new[] { hud, cards, finish, SceneWiring.Create("NotEnoughCard", ui.transform) };
        ui.FinishPanel = finish;
        ui.FlashBack = SceneWiring.Panel<FlashBack>(ui.transform);
        // The flash starts fully transparent.
        ui.FlashBack.GetComponent<CanvasGroup>().alpha = 0f;

        // Built by the same helper as the lobby's cup screen (six team rows, three goal texts),
        // then hidden by setting alpha to 0.
        ui.PanelCupMode = LobbyScene.CupModePanel(ui.transform);
        ui.PanelCupMode.CanvasGroup.alpha = 0f;
        ui.PanelTournamentComplete = SceneWiring.Panel<PanelTournamentComplete>(ui.transform);
        ui.PanelTournamentComplete.CanvasGroup.alpha = 0f;
        // The OK button closes the tournament-complete panel directly.
        SceneWiring.Add<Button>("OkButton", ui.PanelTournamentComplete.transform).onClick.AddListener(ui.PanelTournamentComplete.Close);

        // Time Attack's mission rows (an image over its label): seven shown and, below them, the one
        // the next mission slides in on; the distance and the high score.
        var timeMissions = SceneWiring.Add<TimeMissionSystem>("TimeMissions", hud.transform);
        timeMissions.MissionMeterKey = "MissionMeterCompleted";
        timeMissions.MissionDribbleKey = "MissionDribbleCompleted";
        // Eight rows: the seven shown and the one the next mission slides in on.
        timeMissions.MissionImages = SceneWiring.Children<Image>(timeMissions.transform, "Mission", 8).ToList();
        // Each mission row gets a minimum layout height of 50.
        timeMissions.MissionImages.ForEach(image => image.gameObject.AddComponent<LayoutElement>().minHeight = 50f);
        // Each row's Label is created in the same order as the images, so mMissionTexts[i] is the
        // text of MissionImages[i].
        timeMissions.mMissionTexts = timeMissions.MissionImages.Select(image => SceneWiring.Add<Text>("Label", image.transform)).ToList();
        ui.TimeMissionSystem = timeMissions;
        ui.ShowFeedBackLabel = SceneWiring.Add<ShowFeedBackLabel>("FeedbackLabel", hud.transform);
        ui.ShowFeedBackLabel.TimeMissionFeedback = SceneWiring.Animated(SceneWiring.Create("TimeMissionFeedback", ui.ShowFeedBackLabel.transform, typeof(Text)), "TimeMissionDone").GetComponent<Text>();

        // PlayGame sits on the root, but its time and countdown texts are created under the HUD
        // inside Match.
        playGame.TimeText = SceneWiring.Add<Text>("TimeText", hud.transform);
        playGame.CountdownText = SceneWiring.Add<Text>("CountdownText", hud.transform);
        ui.MiniMap = SceneWiring.Add<MiniMap>("MiniMap", hud.transform);
        // The minimap gets three pickup marks and two marked-goal marks.
        ui.MiniMap.PickupTransforms = SceneWiring.Children<RectTransform>(ui.MiniMap.transform, "PickupMark", 3);
        ui.MiniMap.MarkedTransforms = SceneWiring.Children<RectTransform>(ui.MiniMap.transform, "MarkedGoalMark", 2);
        ui.BoostSignImage = SceneWiring.Create("BoostSign", hud.transform);
        // The boost sign starts hidden.
        ui.BoostSignImage.SetActive(false);
        ui.BoostEffect = SceneWiring.Panel<BoostEffect>(hud.transform);
        ui.PanelRedAlert = SceneWiring.Panel<PanelRedAlert>(hud.transform);
        // The red alert and tutorial panels start transparent.
        ui.PanelRedAlert.CanvasGroup.alpha = 0f;
        ui.PanelTutorial = SceneWiring.Panel<PanelTutorial>(ui.transform);
        ui.PanelTutorial.CanvasGroup.alpha = 0f;
        // Eight tutorial steps are created with CanvasGroups but stored as GameObjects, and all of
        // them start inactive.
        ui.PanelTutorial.TutorialObjects = SceneWiring.Children<CanvasGroup>(ui.PanelTutorial.transform, "TutorialStep", 8).Select(step => step.gameObject).ToList();
        ui.PanelTutorial.TutorialObjects.ForEach(step => step.SetActive(false));

        var effort = SceneWiring.Add<EffortController>("Effort", hud.transform);
        effort.FillImages = SceneWiring.Children<Image>(effort.transform, "Fill", 1);
        effort.EffortFeedbackText = SceneWiring.Animated(SceneWiring.Create("EffortFeedback", effort.transform, typeof(Text)), "Feedback").GetComponent<Text>();
        effort.FullColor = Color.green;
        // The effort colors run from green when full, through orange (1, 0.6, 0) at half, to red
        // at the minimum.
        effort.HalfColor = new Color(1f, 0.6f, 0f);
        effort.MinColor = Color.red;
        ui.EffortButton = SceneWiring.Add<Button>("EffortButton", hud.transform);
        // Clicking the effort button calls EffortController.OnButtonRefilled; the button starts
        // hidden.
        ui.EffortButton.onClick.AddListener(effort.OnButtonRefilled);
        ui.EffortButton.gameObject.SetActive(false);

        ui.StartMissions = Missions("StartMissions", ui.transform);
        ui.PauseMissions = Missions("PauseMissions", ui.transform);
        // The start and pause lists are built the same way, and the pause list starts inactive.
        ui.PauseMissions.gameObject.SetActive(false);
        var finishGame = finish.GetComponent<FinishGame>();
        finishGame.RunMissionUI = Missions("FinishMissions", finish.transform);
        finishGame.NewGameButton = LabelledButton("NewGameButton", finish.transform);
        // The menu button is created on the finish panel but stored on IngameUIManager, while the
        // new-game button is stored on FinishGame.
        ui.MenuButton = LabelledButton("MenuButton", finish.transform);

        // The card is built with no parent, filled and made a prefab, and CardManager keeps its
        // CardProperty.
        var card = SceneWiring.Create("CardProperty", null, typeof(RectTransform), typeof(CanvasGroup), typeof(CardProperty));
        card.GetComponent<CardProperty>().CardIconImage = SceneWiring.Create("Icon", card.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        SceneWiring.Fill(card);
        EngineHost.MakePrefab(card);
        cards.GetComponent<CardManager>().CardProperty = card.GetComponent<CardProperty>();
        CardDialogs(ui, cards.GetComponent<CardManager>());
    }

    /// <summary>A mission list with its five rows (goal, effort, marked goal, trophy, dribble).</summary>
    private static RunMissionUI Missions(string name, Transform parent)
    {
        var missions = SceneWiring.Add<RunMissionUI>(name, parent);
        // Children must return at least five rows. The fields below take them by index in the
        // order goal, effort, marked goal, trophy and dribble, so changing an index moves a
        // mission onto another row.
        MissionUIItem[] rows = SceneWiring.Children<MissionUIItem>(missions.transform, "Mission", 5);
        missions.MissionGoal = rows[0];
        missions.MissionEffort = rows[1];
        missions.MissionMarkedGoal = rows[2];
        missions.MissionTrophy = rows[3];
        missions.MissionDribble = rows[4];
        return missions;
    }

    private static IngameButton LabelledButton(string name, Transform parent)
    {
        // The button gets a child Text named Label.
        var button = SceneWiring.Add<IngameButton>(name, parent);
        SceneWiring.Add<Text>("Label", button.transform);
        return button;
    }
}
