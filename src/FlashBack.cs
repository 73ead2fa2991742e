using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Full-screen fade used between the match's shots (a CanvasGroup on the same object).
/// </summary>
public class FlashBack : MonoBehaviour
{
    public event Action OnAfterShotFadeIn;
    public event Action OnAfterShotFadeOut;

    public float GameFadeSpeed = 4f;

    private Coroutine mFade;

    /// <summary>Fades to full cover at speed (1/s), then raises OnAfterShotFadeIn.</summary>
    public void StartFadeIn(float speed)
    {
        StartFade(0f, 1f, speed, true);
    }

    /// <summary>Fades from full cover back to clear, then raises OnAfterShotFadeOut.</summary>
    public void StartFadeOut(float speed)
    {
        StartFade(1f, 0f, speed, false);
    }

    /// <summary>The short white flash between the intro's camera shots.</summary>
    public void StartGameFadeIn()
    {
        StartFade(1f, 0f, GameFadeSpeed, null);
    }

    private void StartFade(float from, float to, float speed, bool? isFadeIn)
    {
        if (mFade != null)
        {
            StopCoroutine(mFade);
        }
        mFade = StartCoroutine(Fade(from, to, speed, isFadeIn));
    }

    /// <summary>A new fade replaces a running one; time runs unscaled, so fades go on while cards pause the match.</summary>
    private IEnumerator Fade(float from, float to, float speed, bool? isFadeIn)
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        for (float t = 0f; t < 1f; t += Time.unscaledDeltaTime * speed)
        {
            canvasGroup.alpha = Mathf.Lerp(from, to, t);
            yield return null;
        }
        canvasGroup.alpha = to;

        Action onDone = isFadeIn == true ? OnAfterShotFadeIn : isFadeIn == false ? OnAfterShotFadeOut : null;
        if (onDone != null)
        {
            onDone();
        }
    }
}
