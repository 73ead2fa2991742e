using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One ball-chest slot of PanelBallChests (same index as its BallChestData entry): counts down to
/// the slot's end time on the device clock, is ready when it is reached and is collected by a tap.
/// </summary>
public class BallChest : MonoBehaviour, IPointerClickHandler
{
    public bool CanCollect;
    public bool IsInteractable;

    public Text TimerText;
    public ChestTypes ChestType;
    public DateTime? EndTime;

    private PanelBallChests mPanelBallChests;
    private int mIndex;

    public void Initialize(PanelBallChests panelBallChests)
    {
        StartTimer(panelBallChests);
    }

    public void LockBallChest()
    {
        EndTime = null;
        CanCollect = false;
        IsInteractable = false;
        TimerText.text = "";
    }

    /// <summary>
    /// Reads the slot's chest type and end time (an empty slot has none).
    /// </summary>
    public void StartTimer(PanelBallChests panelBallChests)
    {
        mPanelBallChests = panelBallChests;
        mIndex = Array.IndexOf(panelBallChests.BallChests, this);

        BallChestProcess data = panelBallChests.BallChestData[mIndex];
        LockBallChest();
        ChestType = data.ChestType;
        EndTime = data.EndTime;
        UpdateTimer();
    }

    void Update()
    {
        if (EndTime.HasValue && !CanCollect)
            UpdateTimer();
    }

    /// <summary>
    /// Shows the time left; when it is up the chest is ready and the menu's chest button glows.
    /// </summary>
    private void UpdateTimer()
    {
        if (!EndTime.HasValue)
            return;

        TimeSpan timeLeft = EndTime.Value - DateTime.Now;
        if (timeLeft > TimeSpan.Zero)
        {
            TimerText.text = timeLeft.ToString(@"hh\:mm\:ss");
            return;
        }

        TimerText.text = TimeSpan.Zero.ToString(@"hh\:mm\:ss");
        CanCollect = true;
        IsInteractable = true;
        mPanelBallChests.IsAnyBallChestReady = true;
        mPanelBallChests.UpdateButtonGlow();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        mPanelBallChests.CollectBallChest(mIndex);
    }
}
