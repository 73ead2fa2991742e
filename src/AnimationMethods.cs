using System.Collections;
using UnityEngine;

/// <summary>
/// The menu's transitions.
/// </summary>
public class AnimationMethods : MonoBehaviour
{
    public IEnumerator PlayMainStart()
    {
        yield break;
    }

    public IEnumerator PlayProfile()
    {
        yield break;
    }

    public IEnumerator PlayRunToGoal()
    {
        yield break;
    }

    public IEnumerator PlayTakeTheCup()
    {
        yield break;
    }

    public IEnumerator PlayTimeAttack()
    {
        yield break;
    }

    public void PlaySidePanel()
    {
    }
}
