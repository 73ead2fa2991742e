/*
 * Runs a match's startup as a coroutine. It reads the game type chosen before this scene and polls
 * each frame until the matching GameMode object exists. Then it wires every part to this manager
 * and hands off to PlayGame's countdown. The public fields are the shared hub through which the
 * parts reach each other.
 */
using System;
using System.Collections;
using Enemy;
using UnityEngine;

/// <summary>
/// Root of a match: holds its parts and starts them.
/// </summary>
public class IngameManager : MonoBehaviour
{
    /// <summary>
    /// Static, so listeners need no reference to this manager and stay subscribed across matches
    /// until they remove themselves. It is null with no listeners, hence the check before raising
    /// it.
    /// </summary>
    public static event Action OnStartGame;

    public CharacterManager CharacterManager;
    public IngameUIManager IngameUIManager;
    public WebConnection WebConnection;
    public GameType CurrentGameType;
    public GameMode CurrentGameMode;
    public PickupSystem CurrentPickupSystem;
    public RunMissionData CurrentRunMission;
    public EffectManager EffectManager;
    public EnemySpawn EnemySpawn;
    public EnemySpawn[] EnemySpawns;
    public EnemyGraphicSettings[] EnemyGraphicSettings;
    public EnemyGraphicSettings CurrentEnemyGraphicSetting;
    public FollowCamera FollowCamera;
    public GoalKeeper GoalKeeper;
    public CameraController CameraController;
    public PlayGame PlayGame;
    public RunMissionController RunMissionController;
    public bool IsTutorial;
    public bool MissionCompleted;
    public float Stadium;
    public AmplifyMotionEffect AmplifyMotionEffect;
    public RewardControls RewardControls;

    /// <summary>The match's world and UI, switched on once the mode scene is in.</summary>
    public GameObject MatchObjects;

    /// <summary>
    /// Waits for the mode scene (loaded additively after this one), then starts every part in the
    /// order their Initialize methods need and raises OnStartGame.
    /// </summary>
    private IEnumerator Start()
    {
        WebConnection = WebConnection.Instance;
        CurrentGameType = WebConnection.GameType;
        // The assignment inside the condition keeps the found mode. If it never appears, startup
        // waits forever and nothing below runs.
        while ((CurrentGameMode = FindGameMode()) == null)
        {
            yield return null;
        }
        MatchObjects.SetActive(true);
        // Only Time Attack has its own pickups. Every other type, Cup and Training included, looks
        // for the Run to Goal one, which is null if the scene has none.
        CurrentPickupSystem = CurrentGameType == GameType.TimeAttack ? FindObjectOfType<TimeAttackPickup>() : FindObjectOfType<RunToGoalPickup>();

        WebConnection.SetGainedSkillCardToZero();
        CharacterManager.CharacterProperty(WebConnection.CharacterItemPicked);
        CharacterManager.Initialize(this);
        CameraController.Initialize(this);
        EffectManager.Initialize(this);
        GoalKeeper.Initialize(this);
        CurrentGameMode.Initialize(this);
        FollowCamera.Initialize(this);

        if (OnStartGame != null)
        {
            OnStartGame();
        }
        StartCoroutine(PlayGame.Countdown());
    }

    private GameMode FindGameMode()
    {
        switch (CurrentGameType)
        {
            case GameType.CupMode:
                return FindObjectOfType<CupMode>();
            case GameType.TimeAttack:
                return FindObjectOfType<TimeAttackMode>();
            case GameType.Training:
                return FindObjectOfType<TrainingMode>();
            // RunToGoal, and any type without its own case such as SituationMode, gets the Run to
            // Goal mode.
            default:
                return FindObjectOfType<RunToGoalMode>();
        }
    }
}
