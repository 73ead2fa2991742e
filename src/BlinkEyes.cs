using UnityEngine;

/// <summary>
/// The main menu's eye blink.
/// </summary>
public class BlinkEyes : MonoBehaviour
{
    public void StartBlinkEyes()
    {
    }

    public void StopBlinkingEyes()
    {
    }
}
