// Stand-in for DOTween (Demigiant, DG.Tweening.Plugins.Options.PathOptions): the settings of a path tween.
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions
    {
        internal bool mIsClosedPath;
        internal Transform mLookAtTransform;
    }
}
