using System.Collections;
using UnityEngine;

/// <summary>
/// The menu's transitions: a mode button plays its clip, then the menu moves to the screen it leads to.
/// </summary>
public class AnimationMethods : MonoBehaviour
{
    public MenuUIManager MenuUIManager;

    private bool mIsSidePanelOpen;

    /// <summary>
    /// The main menu comes back with its buttons at rest and the side panel closed.
    /// </summary>
    public IEnumerator PlayMainStart()
    {
        MenuUIManager.AnimRunToGoal.Stop();
        MenuUIManager.AnimTimeAttack.Stop();
        MenuUIManager.AnimTakeTheCup.Stop();
        MenuUIManager.AnimProfile.Stop();
        if (mIsSidePanelOpen)
            PlaySidePanel();
        yield break;
    }

    public IEnumerator PlayProfile()
    {
        return PlayThenOpen(MenuUIManager.AnimProfile, MenuStates.Profile);
    }

    public IEnumerator PlayRunToGoal()
    {
        return PlayThenOpen(MenuUIManager.AnimRunToGoal, MenuStates.CharacterSelect);
    }

    public IEnumerator PlayTakeTheCup()
    {
        return PlayThenOpen(MenuUIManager.AnimTakeTheCup, MenuStates.CupMode);
    }

    public IEnumerator PlayTimeAttack()
    {
        return PlayThenOpen(MenuUIManager.AnimTimeAttack, MenuStates.CharacterSelect);
    }

    public void PlaySidePanel()
    {
        mIsSidePanelOpen = !mIsSidePanelOpen;
        MenuUIManager.AnimSidePanel.Play(mIsSidePanelOpen ? "SidePanelOpen" : "SidePanelClose");
    }

    private IEnumerator PlayThenOpen(Animation buttonAnimation, MenuStates state)
    {
        buttonAnimation.Play();
        while (buttonAnimation.isPlaying)
            yield return null;
        MenuUIManager.GameManager.SetStateTo(state);
    }
}
