/*
 * Projects world positions of the player, pickups and marked goals onto a 2D minimap. World x is
 * mapped to minimap y, and world z to negated minimap x, each scaled by the size of MiniMapRect.
 * LateUpdate moves the player icon and shows the player's x as meter text. Initialize must run
 * first to supply the player transform and stadium length.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMap : FootballBehaviour
{
    #region Public Variables
    public RectTransform MiniMapRect;
    public RectTransform MiniCharacter;

    public RectTransform[] PickupTransforms;
    public RectTransform[] MarkedTransforms;
    private int mIndexMarkedTransform;

    public Text CharMeterText;

    private Transform Player;

    #endregion

    #region Private Variables

    private CharacterManager mCharacterManager;
    /// <summary>
    /// mStadiumWidth is fixed at 90. mStadiumHeight comes from IngameManager.Stadium in Initialize.
    /// </summary>
    private float mStadiumWidth = 90f;
    private float mStadiumHeight;
    #endregion

    public void Initialize(CharacterManager characterManager)
    {
        mCharacterManager = characterManager;
        Player = mCharacterManager.PlayerMovement.transform;
        mStadiumHeight = mCharacterManager.IngameManager.Stadium;
    }

    private void LateUpdate()
    {

        MiniCharacter.anchoredPosition = SetMiniCharacterPosition();
        // The int cast truncates toward zero: 12.9 shows "12", -0.5 shows "0".
        CharMeterText.text = ((int)Player.position.x).ToString();
    }
    private Vector2 miniChar;
    #region Method

    /// <summary>
    /// x is shifted by mStadiumWidth/6, which is 15, then divided by mStadiumHeight. For a length
    /// of 300 and x = 135: (135 + 15) / 300 = 0.5, and a rect height of 400 gives 200.
    /// </summary>
    private float GetPlayerPositionXRatio(float targetX)
    {
        return (targetX + (mStadiumWidth / 6)) / mStadiumHeight;
    }
    private float GetPlayerPositionYRatio(float targetZ)
    {
        // z = 45 gives 45 / 90 = 0.5. A rect width of 200 then gives 100, which the callers place
        // at x = -100.
        return targetZ / mStadiumWidth;
    }

    private Vector2 SetMiniCharacterPosition()
    {
        float scaledX = GetPlayerPositionXRatio(Player.transform.position.x) * MiniMapRect.sizeDelta.y;
        float scaledZ = GetPlayerPositionYRatio(Player.transform.position.z) * MiniMapRect.sizeDelta.x;

        miniChar = new Vector2( -scaledZ, scaledX);

        return miniChar;
    }

    /// <summary>
    /// index must lie within PickupTransforms. The marker is activated and then placed with the
    /// same projection as the player icon.
    /// </summary>
    public void SetPickupPosition(float xPos, float zPos, int index = 0)
    {
        PickupTransforms[index].gameObject.SetActive(true);

        float scaledX = GetPlayerPositionXRatio(xPos) * MiniMapRect.sizeDelta.y;
        float scaledZ = GetPlayerPositionYRatio(zPos) * MiniMapRect.sizeDelta.x;
        PickupTransforms[index].anchoredPosition = new Vector2(-scaledZ, scaledX);
    }

    public void SetMarkedGoalPosition(float xPos, float zPos, int index = 0)
    {
        MarkedTransforms[index].gameObject.SetActive(true);
        float scaledX = GetPlayerPositionXRatio(xPos) * MiniMapRect.sizeDelta.y;
        float scaledZ = GetPlayerPositionYRatio(zPos) * MiniMapRect.sizeDelta.x;
        MarkedTransforms[index].anchoredPosition = new Vector2(-scaledZ, scaledX);
    }

    /// <summary>
    /// Hides only the goal markers; pickup markers stay as they are.
    /// </summary>
    public void CloseMarkedGoalPositionImages()
    {
        foreach (var image in MarkedTransforms)
        {
            image.gameObject.SetActive(false);
        }
    }

    #endregion
}
