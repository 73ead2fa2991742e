// Stand-in for DOTween (Demigiant, DG.Tweening.Core): the typed tweener returned by DOPath.
namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        internal T2 mEndValue;
        internal TPlugOptions mPlugOptions;
    }
}
