using UnityEngine;

/// <summary>
/// The striker who finishes a cross.
/// </summary>
public class ForverPlayer : MonoBehaviour
{
    public Player.PlayerMovement PlayerMovement;
    public string ForverAnimName;
    public Animator ForvetAnimator;

    public void Initialize(Player.PlayerMovement playerMovement)
    {
    }

    public void StartAnimation()
    {
    }

    public void OnEndAnimation()
    {
    }
}
