/*
 * Exit confirmation popup. Apply quits the application; cancel plays a click and returns to the
 * main menu through the MenuUIManager stored by Initialize.
 */
using UnityEngine;

public class PanelExitGame : FootballBehaviour
{
    public CanvasGroup Panel;
    [HideInInspector] public MenuUIManager MenuUiManager;

    public void Initialize(MenuUIManager menuUiManager)
    {
        MenuUiManager = menuUiManager;
    }

    public void Open()
    {
        Panel.Open();
    }

    public void Close()
    {
        Panel.Close();
    }

    public void OnExitApply()
    {
        Application.Quit();
    }

    public void OnExitCancel()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
        MenuUiManager.GameManager.SetStateTo(MenuStates.MainMenu);
    }
}
