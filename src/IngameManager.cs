using System;
using Enemy;
using UnityEngine;

/// <summary>
/// Root of a match: holds its parts and starts them.
/// </summary>
public class IngameManager : MonoBehaviour
{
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
}
