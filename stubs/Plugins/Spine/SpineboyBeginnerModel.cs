// Stand-in for the spine-unity example component SpineboyBeginnerModel: keeps what the input tells it.
using UnityEngine;

public class SpineboyBeginnerModel : MonoBehaviour
{
    public float CurrentSpeed { get; private set; }

    public bool FacingLeft { get; private set; }

    public int ShootCount { get; private set; }

    public int JumpCount { get; private set; }

    public void TryMove(float speed)
    {
        CurrentSpeed = speed;
        if (speed != 0f)
        {
            FacingLeft = speed < 0f;
        }
    }

    public void TryShoot()
    {
        ShootCount++;
    }

    public void TryJump()
    {
        JumpCount++;
    }
}
