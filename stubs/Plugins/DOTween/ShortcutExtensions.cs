// Stand-in for DOTween (Demigiant, DG.Tweening.ShortcutExtensions): DOPath moves a transform along a path.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves target from its position at the first update through path over duration seconds (scaled
        /// time). pathMode and gizmoColor change nothing here.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            TweenerCore<Vector3, Path, PathOptions> tween = new TweenerCore<Vector3, Path, PathOptions>();
            tween.mTarget = target;
            tween.mDuration = duration;
            tween.mEndValue = new Path(pathType, (Vector3[])path.Clone(), resolution);
            tween.mStartup = () => tween.mEndValue.Build(target.position, tween.mPlugOptions.mIsClosedPath);
            tween.mApply = share =>
            {
                target.position = tween.mEndValue.GetPoint(share);
                Transform lookAt = tween.mPlugOptions.mLookAtTransform;
                if (lookAt != null)
                {
                    target.LookAt(lookAt);
                }
            };
            DOTween.Add(tween);
            return tween;
        }
    }
}
