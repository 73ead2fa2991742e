using UnityEngine;

/// <summary>
/// The tutorial's game mode: no clock and no effort drain. PanelTutorial runs the steps; this mode
/// opens the first one when the player starts, gives the shot or cross past x 120 and moves the
/// tutorial on after each goal.
/// </summary>
public class TrainingMode : GameMode
{
    public Enemy.TrainingEnemy TrainingEnemy;

    private PanelTutorial PanelTutorial
    {
        get { return IngameManager.IngameUIManager.PanelTutorial; }
    }

    public override void Initialize(IngameManager ingameManager)
    {
        base.Initialize(ingameManager);
        ingameManager.IsTutorial = true;
        ingameManager.IngameUIManager.Initialize(ingameManager, ingameManager.CurrentGameType);
        ingameManager.EnemySpawn = TrainingEnemy;
        TrainingEnemy.Initialize(ingameManager.CharacterManager);
        PlayGame.OnPlayerMovement += OpenFirstStep;
    }

    /// <summary>Once, when the countdown ends (the tutorial sets no game time, so no clock runs).</summary>
    private void OpenFirstStep()
    {
        PlayGame.OnPlayerMovement -= OpenFirstStep;
        PanelTutorial.OpenTutorialStepPanel(1);
    }

    public override void SetGameModeProperty()
    {
        IngameManager.CharacterManager.PlayerMovement.BorderLimit = BorderLimit;
    }

    public override void PlayerMovement_Execute()
    {
        base.PlayerMovement_Execute();
        if (PlayerMovement.transform.position.x > 120 && !PlayerMovement.IsShooting)
        {
            IngameManager.IngameUIManager.ButtonBoost.SetButtonActivationTo(false);
            PlayerMovement.ChooseShotOrCrossBall();
            PlayerMovement.IsShooting = true;
        }
    }

    public override Vector3 InitStartCameraPosition()
    {
        return CameraStartPosition;
    }

    /// <summary>
    /// After each tutorial shot (all of them score): a cross in the cross step or a shot in the shot
    /// step moves on, the other kind repeats the step. The last step ends the first login.
    /// </summary>
    public void SetTutorialStepAfterGoal()
    {
        bool isCross = IngameManager.CharacterManager.CardManager.mCurrentCardType == CardType.CrossBall;
        if (PanelTutorial.TutorialStep == TutorialStep.CrossBall)
        {
            if (isCross)
            {
                PanelTutorial.TurnStep6();
            }
            else
            {
                PanelTutorial.RestartStep5();
            }
        }
        else if (isCross)
        {
            PanelTutorial.RestartStep6();
        }
        else
        {
            PlayerPrefs.SetInt("FIRST_LOGIN ", 1);
            PanelTutorial.TurnStep7();
        }
    }
}
