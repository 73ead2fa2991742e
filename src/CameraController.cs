/*
 * Switches between the follow camera and the shot camera taken from the player's movement
 * component. The Play methods enable the shot camera, fetch and cache its Animation component, and
 * play a named clip, scaling the dribble and shot clips to the player's current animation length.
 * SetFollowCamera stops that clip and hides the orta and shot cameras. Initialize must run first,
 * because ShotCamera is read from the IngameManager passed to it.
 */
using UnityEngine;

public class CameraController : FootballBehaviour {

    public Camera FollowCamera;
    public Camera OrtaCamera;

    #region Initilaze
    /// <summary>
    /// Not set in the inspector: ShotCamera is filled by Initialize, and GoalKickCamera is not
    /// assigned here.
    /// </summary>
    internal Camera ShotCamera;
    internal Camera GoalKickCamera;
    #endregion

    Animation mShotAnimation;
    IngameManager mInGameManager;


    public void Initialize(IngameManager inGameManager)
    {
        mInGameManager = inGameManager;
        ShotCamera = mInGameManager.CharacterManager.PlayerMovement.ShotCamera;
    }

    public void SetFollowCamera()
    {
        FollowCamera.enabled = true;
        // mShotAnimation stays null until a Play method has run, so the stop is skipped if no
        // shot-camera clip was played.
        if (mShotAnimation != null)
        {
            mShotAnimation.Stop();
        }

        #region Set other cameras active false
        OrtaCamera.gameObject.SetActive(false);
        ShotCamera.gameObject.SetActive(false);
        #endregion
    }

    public void SetOrtaCamera()
    {
        PlayOrtaAnimation();
    }

    #region Animation function for mShotAnimation
    public void PlayDribbleAnimation()
    {
        ShotCamera.gameObject.SetActive(true);
        // The Animation component is fetched once and reused for every later clip.
        if (mShotAnimation == null)
            mShotAnimation = ShotCamera.GetComponent<Animation>();

        // A speed of 1/length ties the clip to the player's animation. With a 0.5-second player
        // animation the speed is 2, so a one-second clip finishes in 0.5 seconds.
        mShotAnimation["animCameraEnemy"].speed = 1f / mInGameManager.CharacterManager.PlayerMovement.CurrentAnimationLength;
        mShotAnimation.Play("animCameraEnemy");
    }

    public void PlayShotAnimation()
    {
        ShotCamera.gameObject.SetActive(true);
        if (mShotAnimation == null)
            mShotAnimation = ShotCamera.GetComponent<Animation>();

        mShotAnimation["animCameraShot"].speed = 1f / mInGameManager.CharacterManager.PlayerMovement.CurrentAnimationLength;
        mShotAnimation.Play("animCameraShot");
    }

    public void PlayOrtaAcmaAnimation()
    {
        print("PLAY ORTA ACMA ANIM");
        ShotCamera.gameObject.SetActive(true);
        if (mShotAnimation == null)
            mShotAnimation = ShotCamera.GetComponent<Animation>();

        // This clip is not rescaled and plays at its state's current speed.
        mShotAnimation.Play("animCameraOrtaAcma");
    }

    /// <summary>
    /// Unlike the other Play methods, the orta sequence uses the IngameManager's follow-camera
    /// tweens instead of a shot-camera clip.
    /// </summary>
    public void PlayOrtaAnimation()
    {
        mInGameManager.FollowCamera.StopTweenCrossBall();
        mInGameManager.FollowCamera.FocusForverPlayerWithFastTween();
    }

    public void PlayPrepareAnimation()
    {
        ShotCamera.gameObject.SetActive(true);
        if (mShotAnimation == null)
            mShotAnimation = ShotCamera.GetComponent<Animation>();

        mShotAnimation.Play("animCameraPrepare");
    }

    public void StopDribbleAnimation()
    {
        
    }

    public void StopShotAnimation()
    {

    }

    public void StopOrtaAcmaAnimation()
    {

    }

    public void StopOrtaAnimation()
    {
        
    }

    #endregion
}
