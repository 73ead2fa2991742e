/*
 * Animator state behaviour that, as the state's clip nears its end, plays one interaction sound
 * and starts a flash-back fade once. On leaving the state it resets its timer and flag and tells
 * the parent's player component that the animation ended.
 */
using UnityEngine;

public class ForvetAnimationState : StateMachineBehaviour
{
    /// <summary>
    /// Seconds before clip end when effects fire; a 1.2s clip fires once accumulated time passes
    /// 0.85s.
    /// </summary>
    private float mDif = 0.35f;

    private float mAnimationLenght;
    private bool mIsStarted;
    private float mCurrentTime;

    ForverPlayer ForverPlayer;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mAnimationLenght = stateInfo.length;
        ForverPlayer = animator.transform.parent.GetComponent<ForverPlayer>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mCurrentTime += Time.deltaTime;

        if (mAnimationLenght - mDif < mCurrentTime && mIsStarted == false)
        {
            ForverPlayer.PlayerMovement.CharacterManager.IngameManager.WebConnection.SoundManager.
                PlayPlayerInteractionSound(PlayerInteractions.ORTA_SUT_VURUS, false);
            // Set here so the sound and fade fire only once per entry.
            mIsStarted = true;
            ForverPlayer.PlayerMovement.CharacterManager.IngameManager.IngameUIManager.FlashBack.StartFadeIn(3.5f);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Reset so the next entry times from zero and can fire again.
        mIsStarted = false;
        mCurrentTime = 0;
        ForverPlayer.OnEndAnimation();
    }
}
