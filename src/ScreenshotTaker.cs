using UnityEngine;

/// <summary>
/// Takes the picture that the player shares.
/// </summary>
public class ScreenshotTaker : MonoBehaviour
{
    public static ScreenshotTaker Instance { get; private set; }

    public void Initialize()
    {
        Instance = this;
    }

    public void TakeScreenshot()
    {
    }
}
