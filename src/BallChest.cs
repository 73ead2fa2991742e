using UnityEngine;

/// <summary>
/// One ball-chest slot.
/// </summary>
public class BallChest : MonoBehaviour
{
    public bool CanCollect;
    public bool IsInteractable;

    public void Initialize(PanelBallChests panelBallChests)
    {
    }

    public void LockBallChest()
    {
    }

    public void StartTimer(PanelBallChests panelBallChests)
    {
    }
}
