/*
 * Times how long the animator state has been playing and, once it is within 0.3 seconds of the
 * state's length, starts a 3.5-second flashback fade-in exactly once. On exit it resets the timer
 * and flag so the next entry starts fresh, then tells the parent GoalKeeper the animation ended.
 */
using UnityEngine;

public class AnimationAfterGoalKeeper : StateMachineBehaviour
{

    private float mAnimationLenght;
    private bool mIsStarted = false;
    private float mCurrentTime;
    private float mDif = .3f;
    GoalKeeper GoalKeeper;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GoalKeeper = animator.GetComponentInParent<GoalKeeper>();
        mAnimationLenght = stateInfo.length;

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mCurrentTime += Time.deltaTime;
        // With a 2-second state the fade starts on the first update after mCurrentTime passes 1.7,
        // and mIsStarted keeps it from restarting.
        if (mAnimationLenght - mDif < mCurrentTime && !mIsStarted)
        {
            mIsStarted = true;
            GoalKeeper.IngameManager.IngameUIManager.FlashBack.StartFadeIn(3.5f);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mIsStarted = false;
        mCurrentTime = 0f;
        GoalKeeper.EndGoalKeeperAnimation();
    }

}
