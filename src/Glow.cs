/*
 * Pulses the alpha of the inherited Image from 0 to 1 and back, then waits GlowRepeatRate seconds
 * and repeats. StartFadeIn starts a cycle, Update advances it each frame, and Stop ends it and
 * hides the image.
 */
using UnityEngine;

public class Glow : FootballBehaviour
{
    public float PlaySpeed;

    public float GlowRepeatRate;

    private bool mIsFadeIn = true;

    private bool mIsPlaying;

    private float mLerpTime;

    private float alphaValue;

    void Update()
    {
        if (mIsPlaying)
        {
            // With PlaySpeed 2, each phase takes about 0.5 s. Lerp clamps its parameter, so an
            // overshoot past 1 still yields exactly 1 or 0.
            mLerpTime += Time.deltaTime * PlaySpeed;

            if (mIsFadeIn)
            {
                alphaValue             =  Mathf.Lerp(0, 1, mLerpTime);
                Image.color = new Color(Image.color.r, Image.color.g, Image.color.b, alphaValue);

                if (mLerpTime >= 1)
                {
                    StartFadeOut();
                }
            }
            else
            {
                alphaValue             =  Mathf.Lerp(1, 0, mLerpTime);
                Image.color = new Color(Image.color.r, Image.color.g, Image.color.b, alphaValue);

                if (mLerpTime >= 1)
                {
                    // Clearing this flag makes Update idle during the GlowRepeatRate wait, until
                    // StartFadeIn sets it again.
                    mIsPlaying = false;

                    InvokeFadeIn();
                }
            }
        }
    }

    private void InvokeFadeIn()
    {
        Invoke("StartFadeIn", GlowRepeatRate);
    }

    public void StartFadeIn()
    {
        Image.enabled = true;
        Image.color   = new Color(Image.color.r, Image.color.g, Image.color.b, 0);

        mIsPlaying = true;
        mIsFadeIn  = true;
        mLerpTime  = 0;
    }

    void StartFadeOut()
    {
        mIsFadeIn = false;
        mLerpTime = 0;
    }

    public void Stop()
    {
        // Without this cancel, a pending restart would re-enable the image after Stop.
        CancelInvoke("StartFadeIn");
        
        Image.enabled = false;
        
        mIsPlaying = false;
        
        mLerpTime  = 0;
    }
}
