// Stand-in for DOTween (Demigiant, DG.Tweening): the enums the game's code names, only the values it uses.
namespace DG.Tweening
{
    public enum AxisConstraint
    {
        None = 0
    }

    public enum Ease
    {
        Linear,
        // DOTween's default ease for new tweens.
        OutQuad,
        // Approximated by OutQuad here (the real flash oscillation is not reproduced).
        OutFlash
    }

    public enum PathMode
    {
        Full3D = 1
    }

    public enum PathType
    {
        Linear,
        // Sampled as a Catmull-Rom spline (resolution points per segment), then followed at constant speed.
        CatmullRom
    }
}
