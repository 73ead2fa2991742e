using UnityEngine;

/// <summary>
/// The main menu's eye blink: the blink clip of this object's Animation, every few seconds.
/// </summary>
public class BlinkEyes : MonoBehaviour
{
    public float Interval = 3f;

    public void StartBlinkEyes()
    {
        InvokeRepeating("Blink", Interval, Interval);
    }

    public void StopBlinkingEyes()
    {
        CancelInvoke("Blink");
    }

    private void Blink()
    {
        GetComponent<Animation>().Play();
    }
}
