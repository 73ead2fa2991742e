using UnityEngine;

/// <summary>
/// The main menu's photo flash: the flash clip of this object's Animation, every few seconds.
/// </summary>
public class PhotoFlash : MonoBehaviour
{
    public float Interval = 4f;

    public void StartFlash()
    {
        InvokeRepeating("Flash", Interval, Interval);
    }

    public void StopFlash()
    {
        CancelInvoke("Flash");
    }

    private void Flash()
    {
        GetComponent<Animation>().Play();
    }
}
