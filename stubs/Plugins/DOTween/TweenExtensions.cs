// Stand-in for DOTween (Demigiant, DG.Tweening.TweenExtensions): stopping a tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween; with complete = true it first jumps to the end and runs OnComplete.
        /// A null or ended tween is ignored.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.mIsActive)
            {
                return;
            }
            DOTween.Remove(t);
            if (complete && t.mTarget != null)
            {
                t.Complete();
            }
            t.mIsActive = false;
        }
    }
}
