// The game's enums. Where a number is given, a caller or a data file fixes it; the order of the
// others is the index order of the lists and clip arrays they select from.

public enum GameType
{
    MainGame,
    RunToGoal,
    TimeAttack,
    CupMode,
    Training,
    SituationMode,
    // The run missions are Run to Goal's levels.
    RunMission = RunToGoal
}

/// <summary>Ball fire per character id (ButtonBoost casts the character id).</summary>
public enum BallEffects
{
    StandardFire = 0,
    SpeedyFire = 1,
    GirlFire = 2,
    StrongerFire = 3
}

public enum BallHitEffects
{
    StandardHit,
    StandardHitSimsek,
    SpeedyHit,
    SpeedyHitSimsek,
    GirlHit,
    GirlHitSimsek,
    StrongerHit,
    StrongerHitSimsek
}

public enum CardEffects
{
    StrongerSmoke
}

public enum CharacterEffects
{
    SpeedyTornado,
    GirlTornado,
    StrongerTornado
}

public enum MenuStates
{
    MainMenu,
    Settings,
    CharacterSelect,
    Profile,
    BallChests,
    CupMode,
    FBRanking,
    ChangeName,
    ChangeNumber,
    UnlockForma,
    Customization,
    SkillShop,
    NotEnoughCard,
    BallGainInfo,
    Credits,
    ExitPopup,
    Loading
}

public enum MenuSoundTypes
{
    OtherButtons,
    Cancel,
    Play,
    PlayerSelection,
    GAME_OVER,
    KUPA_AL,
    OYUNA_BASLA,
    TAKIM_SEC_CUP_MODE
}

public enum FanSoundTypes
{
    CALIM_NEGATIF,
    CALIM_POZITIF,
    RUN_TO_GOAL_WIN,
    RUN_TO_GOAL_LOSE
}

public enum PlayerInteractions
{
    ORTA_SUT_VURUS,
    KALECI_TOP_KACIR,
    KALECI_TOPU_TUT,
    OYUNCU_CARPISMA,
    KOSMA
}

public enum SupportSoundTypes
{
    SPLASH_SCREEN,
    GOL_SEYIRCI
}

/// <summary>Two stadium atmospheres (GameMode picks Random.Range(0, 2)).</summary>
public enum AtmosphereSoundTypes
{
    Atmosphere1,
    Atmosphere2
}

/// <summary>Three background tunes (SoundManager picks Random.Range(0, 3)).</summary>
public enum BackgroundSoundTypes
{
    Background1,
    Background2,
    Background3
}

/// <summary>Index into EnemyStateMachine's state list, in the order it builds it.</summary>
public enum EnemyState
{
    Idle,
    Move,
    Run,
    Tokez,
    Attack,
    SlipAttack,
    FollowAttack,
    CantAttack,
    FaceAttack,
    Dead,
    TimeAttackIdle,
    TimeAttackRun,
    BossRun,
    BossAttack,
    General
}

/// <summary>Index into PlayerStateMachine's state list, in the order it builds it.</summary>
public enum PlayerState
{
    Idle,
    Run,
    Tokez,
    Tazi,
    RainBow,
    BacakArasi,
    TopYurume,
    Tricked,
    GeriSut,
    KaldirKafa,
    RainBowSut,
    SimsekSut,
    Orta,
    General,
    Happy,
    Unhappy
}

public enum CardType
{
    Enemy,
    Shot,
    CrossBall
}

/// <summary>Saved as an int per card: 0 not bought, 1 bought.</summary>
public enum PurchaseStates
{
    NotPurchase = 0,
    Purchased = 1
}

/// <summary>Kit state saved under "FormaPurchaseState" + id.</summary>
public enum MarketPurchaseStates
{
    Lock,
    Purchased,
    Selected
}

public enum InGamePanels
{
    HUD,
    Cards,
    FinishGame,
    NotEnoughCard
}

/// <summary>Matches TimeMissionsData.MissionType in TimeMissions.json; the names are localization keys.</summary>
public enum TimeMissionTypes
{
    MissionDribble = 0,
    MissionMeter = 1
}

/// <summary>TimeMissionSystem pays its rewards as type 0, gold (skill cards).</summary>
public enum TimeMissionRewardTypes
{
    Gold = 0
}

public enum PlayerDirection
{
    Left,
    Right,
    Middle
}

/// <summary>Arrow-button steering; the buttons pass the number (0 releases).</summary>
public enum MoveDirections
{
    None = 0,
    Left = 1,
    Right = 2
}

/// <summary>Control type saved under "InputType"; 0 is the default.</summary>
public enum InputTypes
{
    Accelerometer = 0,
    Touch = 1
}

/// <summary>The number is the hours a chest takes to open.</summary>
public enum ChestTypes
{
    Silver = 3,
    Gold = 6
}

public enum MissionUI
{
    Start,
    Pause,
    Finish
}

public enum TutorialStep
{
    CrossBall,
    Shot
}
