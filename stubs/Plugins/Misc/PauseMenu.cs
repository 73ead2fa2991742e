// Stand-in for Unity Standard Assets' PauseMenu: MenuOn pauses (Time.timeScale 0), MenuOff resumes.
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    private float mTimeScaleRef = 1f;

    public bool IsMenuOn { get; private set; }

    public void MenuOn()
    {
        if (!IsMenuOn)
        {
            mTimeScaleRef = Time.timeScale;
            Time.timeScale = 0f;
            IsMenuOn = true;
        }
    }

    public void MenuOff()
    {
        if (IsMenuOn)
        {
            Time.timeScale = mTimeScaleRef;
            IsMenuOn = false;
        }
    }
}
