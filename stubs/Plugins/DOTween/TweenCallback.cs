// Stand-in for DOTween (Demigiant, DG.Tweening): the callback delegate used by OnComplete.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
