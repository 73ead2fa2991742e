/*
 * Manages timed chest slots stored as JSON in PlayerPrefs. Each BallChestProcess holds an EndTime
 * and a ChestType; a null EndTime means the slot is empty. GainBallChest starts timers in empty
 * slots. CollectBallChest empties a slot and awards random skill cards and trophies through
 * WebConnection. Chest gains queued under a separate key are applied once in Initialize, and then
 * that key is deleted. BallChests UI entries are matched to data slots by index.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class PanelBallChests : FootballBehaviour
{
    public CanvasGroup GainInfoPanel;
    public Text SkillCardText;
    public Text ThrophyText;

    public Vector2 SilverSkillCardGainThreshold;
    public Vector2 GoldSkillCardGainThreshold;
    public Vector2 SilverThrophyGainThreshold;
    public Vector2 GoldThrophyGainThreshold;

    public GameObject BallChestOpen;
    public GameObject BallChestClosed;
    /// <summary>
    /// Turned off by CollectBallChest when no chest can be collected. UpdateButtonGlow shows the
    /// open or closed icon from it.
    /// </summary>
    public bool IsAnyBallChestReady;

    public BallChest[] BallChests;
    private MainGameManager mMainGameManager;

    /// <summary>
    /// Starts as six null slots. GetBallChestProcessFromPlayerPrefs either fills them or replaces
    /// the whole array with the stored one.
    /// </summary>
    private BallChestProcess[] mBallChestsData = new BallChestProcess[6];

    public BallChestProcess[] BallChestData
    {
        get { return mBallChestsData; }
    }
    public void Open()
    {
        CanvasGroup.Open();
        mMainGameManager.PanelCharSelection.BgRenderer.enabled = true;
        GainInfoPanel.Close();
    }

    public void Close()
    {
        CanvasGroup.Close();
    }

    public void Initialize(MainGameManager mainGameManager)
    {
        mMainGameManager = mainGameManager;

        // Slot data is loaded before queued gains are applied, and both happen before the chest
        // components are initialized.
        GetBallChestProcessFromPlayerPrefs();
        GetBallChestGainFromPlayerPrefs();

        foreach (var ballChest in BallChests)
        {
            ballChest.Initialize(this);
        }

        UpdateButtonGlow();
    }

    public void UpdateButtonGlow()
    {
        BallChestClosed.SetActive(!IsAnyBallChestReady);
        BallChestOpen.SetActive(IsAnyBallChestReady);
    }

    public void CollectBallChest(int index)
    {
        // A collectable chest has its slot emptied and saved before the reward is granted. The
        // state switches to BallGainInfo so Escape can close the reward popup.
        if (BallChests[index].IsInteractable)
        {
            mBallChestsData[index].EndTime = null;
            BallChests[index].LockBallChest();
            SaveToPlayerPrefs();

            WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
            mMainGameManager.SetStateTo(MenuStates.BallGainInfo);
            GainRandomSkillCard(mBallChestsData[index].ChestType);
        }

        // The glow is turned off only when no chest reports CanCollect; this method never turns it
        // on.
        int collectableChests = 0;
        foreach (var chest in BallChests)
        {

            if (chest.CanCollect)
                collectableChests++;
        }

        if (collectableChests <= 0)
        {
            IsAnyBallChestReady = false;
            UpdateButtonGlow();
        }
    }

    public void GainBallChest(BallChestItem item)
    {
        GetBallChestProcessFromPlayerPrefs();

        int filledChests = 0;
        for (int i = 0; i < mBallChestsData.Length; i++)
        {
            // Reloads from PlayerPrefs first, then fills empty slots in index order.
            if (!mBallChestsData[i].EndTime.HasValue)
            {
                // The timer length in hours is the ChestType's underlying integer value.
                mBallChestsData[i].EndTime = DateTime.Now.AddHours((int)item.ChestType);
                mBallChestsData[i].ChestType = item.ChestType;
                BallChests[i].StartTimer(this);
                SaveToPlayerPrefs();

                filledChests++;

                // Stops once GainCount slots are filled. With GainCount 3 and two empty slots,
                // only two are filled. With GainCount 0 the check never matches, so every empty
                // slot is filled.
                if (filledChests == item.GainCount)
                    break;
            }
        }
    }

    /// <summary>
    /// Gives each empty, non-null slot a 6-hour timer and leaves its ChestType unchanged, then
    /// saves once.
    /// </summary>
    public void FillAllChest()
    {
        GetBallChestProcessFromPlayerPrefs();

        for (int i = 0; i < mBallChestsData.Length; i++)
        {
            if (mBallChestsData[i] != null && !mBallChestsData[i].EndTime.HasValue)
            {
                mBallChestsData[i].EndTime = DateTime.Now.AddHours(6);
                BallChests[i].StartTimer(this);
            }
        }
        SaveToPlayerPrefs();
    }

    public void GetBallChestGainFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("BallChestGainData"))
        {
            string jsonString = PlayerPrefs.GetString("BallChestGainData");
            List<BallChestItem> items = JsonConvert.DeserializeObject<List<BallChestItem>>(jsonString);

            foreach (var item in items)
            {
                GainBallChest(item);
            }
            // Deleting the key after applying makes the queued gains count only once.
            PlayerPrefs.DeleteKey("BallChestGainData");
        }
    }

    public void GetBallChestProcessFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("BallChest"))
        {
            string jsonString = PlayerPrefs.GetString("BallChest");
            mBallChestsData = JsonConvert.DeserializeObject<BallChestProcess[]>(jsonString);
        }
        else
        {
            // With no saved data, fresh slots are created and saved at once, so later loads find
            // the key.
            for (int i = 0; i < BallChestData.Length; i++)
            {
                BallChestData[i] = new BallChestProcess();
            }

            SaveToPlayerPrefs();
        }
    }

    private void SaveToPlayerPrefs()
    {
        string jsonString = JsonConvert.SerializeObject(mBallChestsData);
        PlayerPrefs.SetString("BallChest", jsonString);
    }

    public void CloseGainInfoPanel()
    {
        GainInfoPanel.Close();
        // Sets currentState directly, as the Escape path does for BallGainInfo.
        mMainGameManager.currentState = MenuStates.BallChests;
    }

    private void GainRandomSkillCard(ChestTypes type)
    {
        int tempSkillCardPoint = 0;
        int tempTrophyPoint = 0;

        if (type == ChestTypes.Silver)
        {
            // The float Random.Range is used with both ends inclusive, then truncated: a threshold
            // of (5, 10) yields 5 to 9, and 10 only on an exact hit. Types other than Silver and
            // Gold award 0 and 0.
            tempSkillCardPoint = (int)UnityEngine.Random.Range(SilverSkillCardGainThreshold.x, SilverSkillCardGainThreshold.y);
            tempTrophyPoint = (int)UnityEngine.Random.Range(SilverThrophyGainThreshold.x, SilverThrophyGainThreshold.y);
        }
        else if (type == ChestTypes.Gold)
        {
            tempSkillCardPoint = (int)UnityEngine.Random.Range(GoldSkillCardGainThreshold.x, GoldSkillCardGainThreshold.y);
            tempTrophyPoint = (int)UnityEngine.Random.Range(GoldThrophyGainThreshold.x, GoldThrophyGainThreshold.y);
        }
        SkillCardText.text = tempSkillCardPoint.ToString();
        ThrophyText.text = tempTrophyPoint.ToString();

        WebConnection.Instance.GainSkillCard(tempSkillCardPoint);
        WebConnection.Instance.GainTrophy(tempTrophyPoint);
        mMainGameManager.MenuUIManager.MenuPlayerProperties.RefreshTotalSkillCardLabels();
        mMainGameManager.MenuUIManager.MenuPlayerProperties.RefreshTotalThrophyLabels();
    }
}
