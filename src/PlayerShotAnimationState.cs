/*
 * Animator state behaviour for the player's shot animation. On enter it finds PlayerMovement on
 * the animator's parent, works out when to trigger the flash, and switches all enemies to passive
 * mode. Each update adds deltaTime and starts the FlashBack fade once that point is passed. On
 * exit it resets its timer and calls AfterShotAnimation.
 */
using UnityEngine;

public class PlayerShotAnimationState : StateMachineBehaviour
{
    private Player.PlayerMovement playerMovement;

    private float mAnimationLenght;

    private bool mIsStarted;
    private float mCurrentTime;

    float mDif = 0.35f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        playerMovement = animator.transform.parent.GetComponent<Player.PlayerMovement>();
        // The flash fires at clip length minus 0.3 minus mDif (0.35); for a 2.0 s clip that is
        // 1.35 s after the state is entered.
        mAnimationLenght = stateInfo.length - 0.3f;
        playerMovement.CharacterManager.IngameManager.EnemySpawn.AllPassiveMode();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mCurrentTime += Time.deltaTime;

        if (mAnimationLenght - mDif < mCurrentTime && !mIsStarted)
        {
            mIsStarted = true;
            playerMovement.CharacterManager.IngameManager.IngameUIManager.FlashBack.StartFadeIn(3.5f);
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Resetting here matters because the same behaviour instance is reused each time the state
        // is entered.
        mIsStarted = false;
        mCurrentTime = 0;

        if (playerMovement != null)
        {
            playerMovement.AfterShotAnimation();
        }
        else
        {
            animator.transform.parent.GetComponent<Player.PlayerMovement>().AfterShotAnimation();
        }
    }
}
