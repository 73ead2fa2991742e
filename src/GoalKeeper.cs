/*
 * Stages the goalkeeper reaction to a shot. GoalKeeperTime reads the shot result from
 * GoalManager.IsGoal and plays either a save or a goal animation. Both paths jump FollowCamera to
 * a fixed pose with FreeCamera set, and store the chosen trigger name in mCurrentAnimationName so
 * it can be cleared later. EndGoalKeeperAnimation hides both balls and hands the camera back. It
 * then uses the duration returned by ShotSystem.AfterShot both for the happy camera move and for
 * the delay before ShotSystem.RestartGame runs. The component deactivates itself in TimeAttack
 * games.
 */
using System;
using UnityEngine;


public class GoalKeeper : MonoBehaviour
{
    public GameObject Ball;
    public Animator   GoalKeeperAnimator;
    public Animator   BallAnimator;

    public IngameManager IngameManager { get; set; }


    private string mCurrentAnimationName;

    private Vector3 mCameraPosition = new Vector3(138f, 1.3f, 0f);
    private Vector3 mCameraRotation = new Vector3(0f, 90f, 0f);

    private string AnimationLeftTop      = "LeftHigh";
    private string AnimationLeftBot      = "LeftLow";
    private string AnimationRightTop     = "RightHigh";
    private string AnimationRightBot     = "RightLow";
    private string ResetAnimationName    = "Reset";
    float          mHappyDuration;

    string [] AnimationGoalKeeper = {"LeftHigh" , "LeftLow" , "RightHigh" , "RightLow"};
    
    public void Initialize(IngameManager ingameManager)
    {
        this.IngameManager = ingameManager;
        if (this.IngameManager.CurrentGameType == GameType.TimeAttack)
        {
            this.gameObject.SetActive(false);
        }
    }
    
    public void GoalKeeperTime()
    {
        // This clears a trigger left over from an earlier shot so it cannot fire again in this
        // reaction.
        ResetTriggerKeeperAnimation();
        this.IngameManager.CharacterManager.PlayerMovement.SetPlayerBallInShot(false);
        this.IngameManager.IngameUIManager.FlashBack.StartFadeOut(3f);

        // The outcome is decided elsewhere, and this class only animates it.
        var shouldGoal = this.IngameManager.CharacterManager.GoalManager.IsGoal;

        //GOALKEEPER ANIMATION FOR THE SHOOTING
        
        if (shouldGoal)
        {
            RandomGoalAnimation();
            this.IngameManager.WebConnection.SoundManager.PlayPlayerInteractionSound(PlayerInteractions.KALECI_TOP_KACIR, false);
        }
        else
        {
            RandomKeepBallAnimation();
            this.IngameManager.WebConnection.SoundManager.PlayPlayerInteractionSound(PlayerInteractions.KALECI_TOPU_TUT, false);
        }
    }


    public void RandomKeepBallAnimation()
    {
        SetCameraPosition();
        // For a save, only the static Ball is shown and the animated ball object is hidden.
        SetBalls(false, true);
        // The integer Range excludes its maximum, so the index is 0 to 3 and picks one of the four
        // trigger names.
        var randomValue = UnityEngine.Random.Range(0, AnimationGoalKeeper.Length);
        mCurrentAnimationName = AnimationGoalKeeper[randomValue];
        GoalKeeperAnimator.SetTrigger(mCurrentAnimationName);
    }

    public void RandomGoalAnimation()
    {
        // For a goal, only the animated ball is shown, and it receives the same trigger as the
        // keeper, so both play matching directions.
        SetBalls(true, false);
        SetCameraPosition();
        var randomValue = UnityEngine.Random.Range(0, AnimationGoalKeeper.Length);
        mCurrentAnimationName = AnimationGoalKeeper[randomValue];
        GoalKeeperAnimator.SetTrigger(AnimationGoalKeeper[randomValue]);
        BallAnimator.speed = 1.5f;
        BallAnimator.SetTrigger(AnimationGoalKeeper[randomValue]);
    }

    internal void ResetGoalKeeperAnimation()
    {
        GoalKeeperAnimator.SetTrigger(ResetAnimationName);
        BallAnimator.SetTrigger(ResetAnimationName);
    }

    /// <summary>
    /// The G and H keys play a save or a goal animation directly, without going through
    /// GoalKeeperTime.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            RandomKeepBallAnimation();
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            RandomGoalAnimation();
        }
    }

    public void EndGoalKeeperAnimation()
    {
        SetBalls(false, false);
        ResetTriggerKeeperAnimation();

        IngameManager.FollowCamera.FreeCamera = false;

        float duration;
        // The duration comes out of AfterShot and sets both the camera move length and the restart
        // delay, keeping them in step.
        IngameManager.CharacterManager.PlayerMovement.ShotSystem.AfterShot(out duration);
        IngameManager.FollowCamera.StartCameraMovementHappyAfterShot(duration);
        // RestartGame is invoked by name on ShotSystem, so the string must match a method there.
        IngameManager.CharacterManager.PlayerMovement.ShotSystem.Invoke("RestartGame", duration);
    }
    
    private void ResetTriggerKeeperAnimation()
    {
        // If an animation was recorded, only its trigger is cleared. Otherwise the Reset trigger
        // is cleared and both balls are hidden.
        if (!string.IsNullOrEmpty(mCurrentAnimationName))
        {
            GoalKeeperAnimator.ResetTrigger(mCurrentAnimationName);
            BallAnimator.ResetTrigger(mCurrentAnimationName);
            mCurrentAnimationName = null;
        }
        else
        {
            GoalKeeperAnimator.ResetTrigger(ResetAnimationName);
            BallAnimator.ResetTrigger(ResetAnimationName);
            SetBalls(false, false);
        }
    }
    
    /// <summary>
    /// The goal flag controls the animated ball object, and the notGoal flag controls the static
    /// Ball.
    /// </summary>
    private void SetBalls(bool goal, bool notGoal)
    {
        Ball.SetActive(notGoal);
        BallAnimator.gameObject.SetActive(goal);
    }

    private void SetCameraPosition()
    {
        // FreeCamera stays true for the fixed keeper view until EndGoalKeeperAnimation sets it
        // back to false.
        IngameManager.FollowCamera.FreeCamera =  true;
        IngameManager.FollowCamera.transform.position = mCameraPosition;
        IngameManager.FollowCamera.transform.eulerAngles = mCameraRotation;

    }
}
