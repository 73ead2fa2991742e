// Stand-in for DOTween (Demigiant, DG.Tweening): a tween advanced by the frame loop (see DOTween.Step).
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        #region Fields

        internal UnityEngine.Object mTarget;
        internal float mDuration;
        internal float mElapsed;
        internal Ease mEase = Ease.OutQuad;
        internal TweenCallback mOnComplete;
        internal bool mIsActive = true;
        internal bool mIsStarted;
        // Captures the start values on the first update, as DOTween does.
        internal Action mStartup;
        // Applies the eased progress 0..1.
        internal Action<float> mApply;

        #endregion

        #region Internal

        /// <summary>
        /// Advances the tween by deltaTime; returns false once it has ended (completed or its target is gone).
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            if (!mIsActive)
            {
                return false;
            }
            if (mTarget == null)
            {
                // DOTween's safe mode: a tween whose target was destroyed is killed silently.
                mIsActive = false;
                return false;
            }
            mElapsed += deltaTime;
            float progress = mDuration > 0f ? Math.Min(mElapsed / mDuration, 1f) : 1f;
            if (progress >= 1f)
            {
                Complete();
                return false;
            }
            EnsureStarted();
            mApply(Evaluate(progress));
            return true;
        }

        internal void Complete()
        {
            EnsureStarted();
            mApply(1f);
            mIsActive = false;
            if (mOnComplete != null)
            {
                mOnComplete();
            }
        }

        private void EnsureStarted()
        {
            if (!mIsStarted)
            {
                mIsStarted = true;
                mStartup();
            }
        }

        private float Evaluate(float progress)
        {
            switch (mEase)
            {
                case Ease.Linear:
                    return progress;
                default:
                    // OutQuad (OutFlash approximated by it).
                    return -progress * (progress - 2f);
            }
        }

        #endregion
    }

    public abstract class Tweener : Tween
    {
    }
}
