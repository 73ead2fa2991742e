using System;
using UnityEngine;

/// <summary>
/// Settings: control type, sound and music, Facebook.
/// </summary>
public class PanelSettings : FootballBehaviour
{
    public event Action<int> OnChangeInput;

    public void Open()
    {
        CanvasGroup.Open();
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

    public void ChangeFBText()
    {
    }
}
