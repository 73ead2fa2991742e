using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Takes the picture that the player shares: the screen at the end of the show-name animation, saved
/// in the data folder; then the share panel offers it.
/// </summary>
public class ScreenshotTaker : MonoBehaviour
{
    private const string mFileName = "Screenshot.png";

    public MenuUIManager MenuUIManager;

    public static ScreenshotTaker Instance { get; private set; }

    public void Initialize()
    {
        Instance = this;
    }

    public void TakeScreenshot()
    {
        StartCoroutine(Capture());
    }

    /// <summary>The file is written at the end of the frame, so the share panel opens on the next one.</summary>
    private IEnumerator Capture()
    {
        Application.CaptureScreenshot(mFileName);
        yield return null;
        WebConnection.Instance.LastScreenShotPath = Path.Combine(Application.persistentDataPath, mFileName);
        MenuUIManager.PanelCharacterSelect.SetScreenshotButtonsTo(true);
        MenuUIManager.PanelShare.Open("ShareScreenshot", true);
    }
}
