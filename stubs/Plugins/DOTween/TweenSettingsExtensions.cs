// Stand-in for DOTween (Demigiant, DG.Tweening.TweenSettingsExtensions): the settings the game chains on a tween.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.mEase = ease;
            return t;
        }

        /// <summary>
        /// Sets the callback run when the tween reaches its end (or is killed with complete = true).
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.mOnComplete = action;
            return t;
        }

        /// <summary>
        /// closePath returns the path to its start. Only AxisConstraint.None exists here, so nothing is locked.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            t.mPlugOptions.mIsClosedPath = closePath;
            return t;
        }

        /// <summary>
        /// Turns the moving transform to look at lookAtTransform on every update.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, Transform lookAtTransform, Vector3? forwardDirection = null, Vector3? up = null)
        {
            t.mPlugOptions.mLookAtTransform = lookAtTransform;
            return t;
        }
    }
}
