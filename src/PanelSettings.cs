using System;
using UnityEngine;

/// <summary>
/// Settings: control type, sound and music, Facebook.
/// </summary>
public class PanelSettings : FootballBehaviour
{
    public UnityEngine.UI.Toggle SoundToggle;
    public UnityEngine.UI.Toggle MusicToggle;
    public UnityEngine.UI.Text FBText;

    public event Action<int> OnChangeInput;

    public void Open()
    {
        CanvasGroup.Open();
        RefreshToggles();
    }

    /// <summary>Sound effects off or on again; SoundManager saves the volume.</summary>
    public void ToggleSound()
    {
        WebConnection.Instance.SoundManager.ChangeMenuVolume();
        RefreshToggles();
    }

    public void ToggleMusic()
    {
        WebConnection.Instance.SoundManager.ChangeBackgroundVolume();
        RefreshToggles();
    }

    private void RefreshToggles()
    {
        SoundToggle.isOn = WebConnection.Instance.SoundManager.MenuSound.volume > 0;
        MusicToggle.isOn = WebConnection.Instance.SoundManager.BackgroundSound.volume > 0;
    }

    public void Close()
    {
        CanvasGroup.Close();
    }

    /// <summary>
    /// Saves the control type (read by PlayerMovement.Start) and tells a running match.
    /// </summary>
    public void SelectInputType(InputTypes inputType)
    {
        PlayerPrefs.SetInt("InputType", (int)inputType);
        if (OnChangeInput != null) OnChangeInput((int)inputType);
    }

    /// <summary>
    /// Shows on the connect button that Facebook is signed in (FacebookManager.OnLoginFaceBook).
    /// </summary>
    public void ChangeFBText()
    {
        FBText.text = "Connected";
    }
}
