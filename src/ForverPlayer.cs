using UnityEngine;

/// <summary>
/// The striker who finishes a cross: shown when a cross card is chosen, he plays the finish the card
/// names once the player's cross is over, then the keeper dives.
/// </summary>
public class ForverPlayer : MonoBehaviour
{
    public Player.PlayerMovement PlayerMovement;
    public string ForverAnimName;
    public Animator ForvetAnimator;

    public void Initialize(Player.PlayerMovement playerMovement)
    {
        PlayerMovement = playerMovement;
    }

    /// <summary>Plays the finish ("Left" or "Right" and the card's animation name).</summary>
    public void StartAnimation()
    {
        ForvetAnimator.SetTrigger(ForverAnimName);
    }

    /// <summary>The finish is over (ForvetAnimationState): the camera stops on him and the keeper dives.</summary>
    public void OnEndAnimation()
    {
        PlayerMovement.CharacterManager.IngameManager.FollowCamera.StopForverShotAfterCrossBall();
        PlayerMovement.AfterShotAnimation();
    }
}
