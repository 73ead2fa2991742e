using UnityEngine;

/// <summary>
/// The main menu's photo flash.
/// </summary>
public class PhotoFlash : MonoBehaviour
{
    public void StartFlash()
    {
    }

    public void StopFlash()
    {
    }
}
