// Stand-in for DOTween (Demigiant, DG.Tweening): the value DOTween.Init returns.
namespace DG.Tweening
{
    public interface IDOTweenInit
    {
    }
}
