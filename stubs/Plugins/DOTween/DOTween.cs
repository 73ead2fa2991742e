// Stand-in for DOTween (Demigiant, DG.Tweening.DOTween): keeps the active tweens and advances them from the
// frame loop through a hidden runner object (TweenRunner).
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        #region Fields

        private static readonly List<Tween> mTweens = new List<Tween>();
        private static TweenRunner mRunner;

        private class InitResult : IDOTweenInit
        {
        }

        #endregion

        public static IDOTweenInit Init()
        {
            EnsureRunner();
            return new InitResult();
        }

        #region Internal

        internal static void Add(Tween tween)
        {
            EnsureRunner();
            mTweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            mTweens.Remove(tween);
        }

        /// <summary>
        /// Called by the runner once per frame with the scaled delta time.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            // A snapshot: OnComplete callbacks often start the next tween.
            foreach (Tween tween in mTweens.ToArray())
            {
                if (!tween.Advance(deltaTime))
                {
                    mTweens.Remove(tween);
                }
            }
        }

        private static void EnsureRunner()
        {
            // The runner is recreated if it was destroyed (e.g. by an engine reset).
            if (mRunner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                mRunner = go.AddComponent<TweenRunner>();
            }
        }

        #endregion
    }
}
