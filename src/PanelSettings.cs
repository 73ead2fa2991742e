using System;

/// <summary>
/// Settings: control type, sound and music, Facebook.
/// </summary>
public class PanelSettings : FootballBehaviour
{
    public event Action<int> OnChangeInput;

    public void Open()
    {
    }

    public void Close()
    {
    }

    public void SelectInputType(InputTypes inputType)
    {
    }

    public void ChangeFBText()
    {
    }
}
