/*
 * Drives the on-screen boost button. Effort events from the character's EfforController and
 * PlayGame's player-movement event switch the button between interactable and disabled. Pressing
 * it starts the press-screen speed, ball effect, motion blur and boost overlay, and releasing it
 * stops the speed, ball effect and overlay. Initialize must run before any pointer event, since
 * every handler goes through CharacterManager. mIsBoostActive remembers the last activate or
 * deactivate, so SetButtonActivationTo can keep a spent button disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonBoost : FootballBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Button BoostButton;

    #region CharacterManagerHandle
    public CharacterManager CharacterManager { get; set; }
    #endregion

    bool mIsBoostActive = true;

    #region Initialize
    public void Initialize(CharacterManager characterManager)
    {
        CharacterManager = characterManager;
        CharacterManager.EfforController.OnEffortOver += DeactivateBoost;
        CharacterManager.EfforController.OnEffortRefill += ActivateBoost;
        CharacterManager.EfforController.OnBoostButtonFree += ActivateBoost;
        PlayGame.OnPlayerMovement += ActivateBoost;
        // The button starts disabled with mIsBoostActive false until one of the three subscribed
        // events calls ActivateBoost.
        DeactivateBoost();
    }

    /// <summary>
    /// Runs when effort is exhausted, so besides disabling the button it clears the movement's
    /// boost flag and stops the ball effect and overlay, ending a boost that is held down.
    /// </summary>
    void DeactivateBoost()
    {
        mIsBoostActive = false;
        BoostButton.interactable = false;
        CharacterManager.PlayerMovement.IsBoostActive = false;
        CharacterManager.IngameManager.EffectManager.StopBallEffect();
        CharacterManager.IngameManager.IngameUIManager.BoostEffect.Close();
    }

    void ActivateBoost()
    {
        mIsBoostActive = true;
        BoostButton.interactable = true;
    }
    #endregion

    #region IPointerDownHandler implementation
    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses on a disabled button start no effect.
        if (BoostButton.interactable)
        {
            CharacterManager.IngameManager.IngameUIManager.BoostEffect.Open();
            SetPressScreenSpeedTo(true);
            CharacterManager.IngameManager.EffectManager.PlayBallEffect((BallEffects)CharacterManager.PlayerMovement.Id);
            CharacterManager.IngameManager.EffectManager.ActivateMotionBlur(true);

            // The BOOST_BUTTON pref records that the first boost press has dismissed the hint
            // image.
            if (CharacterManager.IngameManager.IngameUIManager.BoostSignImage.activeInHierarchy)
            {
                CharacterManager.IngameManager.IngameUIManager.BoostSignImage.SetActive(false);
                PlayerPrefs.SetInt("BOOST_BUTTON", 1);
            }
        }

    }
    #endregion

    #region IPointerUpHandler implementation
    public void OnPointerUp(PointerEventData eventData)
    {
        // If the button was disabled during the press, DeactivateBoost has already stopped the
        // ball effect and overlay.
        if (BoostButton.interactable)
        {
            SetPressScreenSpeedTo(false);
            CharacterManager.IngameManager.EffectManager.StopBallEffect();
            CharacterManager.IngameManager.IngameUIManager.BoostEffect.Close();
        }
    }
    #endregion

    public void SetPressScreenSpeedTo(bool isActive)
    {
        CharacterManager.SetPressScreenSpeed(isActive);
    }

    public void SetButtonActivationTo(bool isActive)
    {
        // While effort is spent (mIsBoostActive false) the button stays disabled whatever isActive
        // asks, but the boost flag, ball effect and overlay are cleared in both cases.
        if (mIsBoostActive)
        {
            BoostButton.interactable = isActive;
            CharacterManager.PlayerMovement.PlayerAnimator.speed = 1f;
        }
        CharacterManager.PlayerMovement.IsBoostActive = false;
        CharacterManager.IngameManager.EffectManager.StopBallEffect();
        CharacterManager.IngameManager.IngameUIManager.BoostEffect.Close();
    }

    #region OnDestoy
    public void OnDestroy()
    {
        // This guard covers destruction before Initialize, while CharacterManager is still null.
        // The static PlayGame handler is removed regardless, because removing an unsubscribed
        // delegate does nothing.
        if (CharacterManager != null && CharacterManager.EfforController != null)
        {
            CharacterManager.EfforController.OnEffortRefill -= ActivateBoost;
            CharacterManager.EfforController.OnBoostButtonFree -= ActivateBoost;
            CharacterManager.EfforController.OnEffortOver -= DeactivateBoost;
        }
        PlayGame.OnPlayerMovement -= ActivateBoost;
    }
    #endregion
}
