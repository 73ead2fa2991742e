/*
 * Drives a pulsing alert overlay through the CanvasGroup alpha. Initialize subscribes Play to
 * PlayerMovement.OnMoveBack, and OnDestroy removes that subscription when the chain of objects
 * still exists. Play resets the alpha and starts the fade. While the alert runs, Update fades in
 * and out repeatedly. A normal alert stops after AlertTime seconds of real time, while an effort
 * alert keeps pulsing until Stop is called.
 */
using UnityEngine;
using UnityEngine.Events;

public class PanelRedAlert : FootballBehaviour
{
    public float AlertTime;

    public bool IsEffortAlert;

    #region Properties
    public IngameUIManager IngameUiManager { get; set; }
    #endregion

    #region Fading

    bool mStarted;

    float mStartedTime;

    float mFadeTime;

    bool mIsFadeOut;

    bool mIsFadeIn = true;

    #endregion

    #region Initialization

    public void Initialize(IngameUIManager ingameUiManager)
    {
        IngameUiManager = ingameUiManager;
        IngameUiManager.CharacterManager.PlayerMovement.OnMoveBack += Play;
    }

    private void OnDestroy()
    {
        if(IngameUiManager != null && IngameUiManager.CharacterManager != null && IngameUiManager.CharacterManager.PlayerMovement != null)
        {
            IngameUiManager.CharacterManager.PlayerMovement.OnMoveBack -= Play;
        }
    }

    #endregion

    #region Update

    private void Update()
    {
        if(mStarted)
        {
            if(IsEffortAlert)
            {
                UpdateFading();
            }
            else
            {
                // The duration uses realtimeSinceStartup, which ignores timeScale, while the fade
                // uses deltaTime, which does not; at timeScale 0 the pulse freezes but the timeout
                // still runs.
                if(mStartedTime + AlertTime > Time.realtimeSinceStartup)
                {
                    UpdateFading();
                }
                else
                {
                    Stop();
                }
            }
        }
    }

    void UpdateFading()
    {
        // At a rate of 2.25 per second, one fade half lasts about 1/2.25 ≈ 0.44 s and a full pulse
        // about 0.89 s. Mathf.Lerp clamps t to 0..1.
        mFadeTime += Time.deltaTime * 2.25f;

        if(mIsFadeIn)
        {
            FadeIn();
        }
        else if(mIsFadeOut)
        {
            FadeOut();
        }
    }

    #endregion

    #region Controls

    /// <summary>
    /// The parameter matches the OnMoveBack event signature; each call restarts the alert from
    /// alpha 0 with a fade-in.
    /// </summary>
    public void Play(float meter)
    {
        mStartedTime = Time.realtimeSinceStartup;
        CanvasGroup.alpha = 0;

        mFadeTime = 0f;

        mStarted = true;
        mIsFadeIn = true;
        mIsFadeOut = false;
    }

    public void Stop()
    {
        mStarted = false;
        CanvasGroup.alpha = 0;
        // Clearing the flag means the next Play is time-limited unless IsEffortAlert is set again.
        IsEffortAlert = false;
    }

    #endregion

    #region Fading

    void FadeIn()
    {
        CanvasGroup.alpha = Mathf.Lerp(0f, 1f, mFadeTime);
        SetFading();
    }

    void FadeOut()
    {
        CanvasGroup.alpha = Mathf.Lerp(1f, 0f, mFadeTime);
        SetFading();
    }

    void SetFading()
    {
        // Both flags flip together, so they stay opposite as long as they start opposite, which
        // Play guarantees. The timer is reset for the next half-pulse.
        if(mFadeTime >= 1)
        {
            mIsFadeOut = !mIsFadeOut;
            mIsFadeIn = !mIsFadeIn;
            mFadeTime = 0f;
        }
    }

    #endregion
}
