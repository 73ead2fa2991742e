/*
 * Runs the time-attack mission panel. Initialize splits the server's mission list into dribble and
 * distance goals sorted by cost, and shows the three cheapest dribble goals and the four cheapest
 * distance goals; only the cheapest shown goal of each kind is checked. Distance is sampled on a
 * repeating timer between game start and finish, and dribble counts arrive through a callback on
 * the character manager. Passing a goal pays gold, cut for ids saved in PlayerPrefs as done
 * before, then moves to the next goal and queues a coroutine that collapses the finished row and
 * reuses it at the bottom, animated by Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class TimeMissionSystem : FootballBehaviour
{
    /// <summary>
    /// PlayerPrefs key holding the JSON list of completed mission ids; changing it loses the saved
    /// history.
    /// </summary>
    private const string OLD_TIME_ATTACK = "TimeAttackMission";

    /// <summary>
    /// Row height restored after a collapse; Update hides a row's text once it drops below half of
    /// this (25).
    /// </summary>
    private const int TimeMissionUIHeight = 50;

    public event Action OnMissionCompleted;

    public string MissionMeterKey;
    public string MissionDribbleKey;

    public int MissionCount;
    /// <summary>
    /// Multiplier for repeat completions: a RewardCost of 250 pays (int)25.
    /// </summary>
    public float OldMissionRatio = 0.1f;

    public List<Image> MissionImages = new List<Image>();
    public List<Text> mMissionTexts = new List<Text>();

    /// <summary>
    /// Ids of missions completed in any session, loaded in Initialize and saved on each first
    /// completion.
    /// </summary>
    private List<Guid> oldGuid;

    [HideInInspector]
    internal IngameUIManager IngameUIManager;

    private CharacterManager mCharacterManager;

    public Sprite MissionSuccessSprite;
    public Sprite MissionWaitSprite;

    public Text HighscoreText;

    /// <summary>
    /// Bottom row that receives the next mission's text; null until the first transition, then
    /// replaced by each collapsed row.
    /// </summary>
    private Image LastMissionImage;
    private Text LastMissionText;

    private List<TimeMissionsData> DribbleMission = new List<TimeMissionsData>();
    private List<TimeMissionsData> MeterMission = new List<TimeMissionsData>();

    /// <summary>
    /// Maps each shown mission to its row; the key is removed when the row is recycled, and the
    /// replacement mission is added when the transition ends.
    /// </summary>
    private Dictionary<TimeMissionsData, Image> MissionImagesDict = new Dictionary<TimeMissionsData, Image>();
    private TimeMissionsData[] MissionData;

    /// <summary>
    /// Set by SetMissionUI for 0.4 s and read by Update to collapse mCurrentMission.
    /// </summary>
    private bool mIsShrink { get; set; }
    private bool mCoroutineIsReady { get; set; }
    /// <summary>
    /// Number of row transitions started and not yet finished; scales the wait in
    /// StartSetMissionUICoroutine.
    /// </summary>
    private int mCurrentCoroutineCount { get; set; }

    private LayoutElement mCurrentMission { get; set; }
    private Text mCurrentMissionText { get; set; }

    public Text DistanceMeterText;

    #region Private_Variables

    /// <summary>
    /// For each kind, current* is the sorted-list index of the goal being checked and *Index is the
    /// next one not yet shown; after Initialize they are 0 and 3 for dribble, and 0 and 4 for
    /// distance.
    /// </summary>
    private int currentMissionDribble;
    private int missionDribbleIndex;
    private int currentMissionMeter;
    private int missionMeterIndex;

    internal int CurrentMissionIndex;

    private int DistanceMeter;
    private int mLastBonusMeter;

    private TimeMissionsData mCurrentMeterData;
    private TimeMissionsData mCurrentDribbleData;
    /// <summary>
    /// Last completed goal, used only to build the feedback message.
    /// </summary>
    private TimeMissionsData mCurrentData;

    private int limitMeter;
    private int limitDribble;

    #endregion

    /// <summary>
    /// Needs at least 3 dribble missions, 4 distance missions and 7 rows in MissionImages and
    /// mMissionTexts, or the fill loops throw on an index.
    /// </summary>
    public void Initialize(IngameUIManager ingameUIManager)
    {
        this.IngameUIManager = ingameUIManager;
        mCharacterManager = this.IngameUIManager.CharacterManager;

        MissionCount = MissionImages.Count;
        mCoroutineIsReady = true;

        // Plain assignment replaces any other handler on this callback.
        mCharacterManager.OnCheckDribble = CheckMissionDribble;

        // Must exist before ReadOldMission, which keeps this empty list when nothing is saved.
        oldGuid = new List<Guid>();
        ReadOldMission();

        IngameManager.OnStartGame += GetRanDistance;
        IngameUIManager.IngameManager.PlayGame.OnFinishGame += FinishGame;

        MissionData = IngameUIManager.IngameManager.WebConnection.TimeMissionsData;

        // Mission types other than these two are dropped.
        for (int i = 0; i < MissionData.Length; i++)
        {
            TimeMissionsData tmd = MissionData[i];
            if (tmd.MissionType == (byte)TimeMissionTypes.MissionDribble)
            {
                DribbleMission.Add(tmd);
            }
            else if (tmd.MissionType == (byte)TimeMissionTypes.MissionMeter)
            {
                MeterMission.Add(tmd);
            }
        }

        HighscoreText.text = WebConnection.Instance.GetTimeAttackHighScore() + " m";

        var OrderedDribbleMission = DribbleMission.OrderBy(t => t.MissionCost).ToList();
        var OrderedMeterMission = MeterMission.OrderBy(t => t.MissionCost).ToList();
        // Goals are shown and tracked from the cheapest up.
        DribbleMission = OrderedDribbleMission;
        MeterMission = OrderedMeterMission;

        // Rows 0 to 2 get the three cheapest dribble goals; row 0's goal is the first one checked.
        for (int i = 0; i < 3; i++)
        {
            TimeMissionsData tmd = DribbleMission[i];
            mMissionTexts[i].text = string.Format(Localization.Localize(((TimeMissionTypes)tmd.MissionType).ToString()), tmd.MissionCost);
            MissionImages[i].sprite = MissionWaitSprite;
            MissionImagesDict.Add(tmd, MissionImages[i]);

            missionDribbleIndex++;
            if (i == 0)
            {
                mCurrentDribbleData = tmd;
            }
        }

        int meterIndex = 0;
        // Rows 3 to 6 get the four cheapest distance goals; row 3's goal is checked first.
        for (int i = 3; i < 3 + 4; i++)//7
        {
            TimeMissionsData tmd = MeterMission[meterIndex++];
            mMissionTexts[i].text = string.Format(Localization.Localize(((TimeMissionTypes)tmd.MissionType).ToString()), tmd.MissionCost);
            MissionImages[i].sprite = MissionWaitSprite;
            MissionImagesDict.Add(tmd, MissionImages[i]);

            missionMeterIndex++;
            if (i == 3)
            {
                mCurrentMeterData = tmd;
            }
        }
    }

    private void OnDisable()
    {
        IngameManager.OnStartGame -= GetRanDistance;

        // Guards cover OnDisable running before Initialize has set these references.
        if (IngameUIManager != null && IngameUIManager.IngameManager != null && IngameUIManager.IngameManager.PlayGame != null)
        {
            IngameUIManager.IngameManager.PlayGame.OnFinishGame -= FinishGame;
        }
    }

    private void FinishGame()
    {
        CancelInvoke("SetDistanceMeter");
    }

    private void GetRanDistance()
    {
        // First sample 1 s after the start, then every 0.25 s until FinishGame cancels it by the
        // same method name.
        InvokeRepeating("SetDistanceMeter", 1, .25f);
    }

    public void SetDistanceMeter()
    {
        // Truncated to whole metres.
        DistanceMeter = (int)mCharacterManager.RunDistance;
        DistanceMeterText.text = DistanceMeter.ToString();
        CheckMissionMeter();
        CheckMeterBonusXp();
    }

    public void CheckMissionMeter()
    {
        if (mCurrentMeterData != null)
        {
            // Strict comparison: a cost of 100 completes at 101, not at 100.
            if (DistanceMeter > mCurrentMeterData.MissionCost)
            {
                mCurrentData = mCurrentMeterData;
                MissionCompleted(TimeMissionTypes.MissionMeter, mCurrentMeterData);
                var GiftFromMission = string.Format(Localization.Localize(MissionMeterKey), mCurrentData.MissionCost, ((TimeMissionTypes)mCurrentData.MissionType).ToString());
                IngameUIManager.ShowFeedbackLabelOnTopSide(GiftFromMission);
            }
        }

    }

    /// <summary>
    /// Koştuğu metre 500 e bölündüğünde bonus XP gönderilecek.
    /// </summary>
    public void CheckMeterBonusXp()
    {
        int bonusMeterStep = 500;
        // Zero would otherwise pass the modulo test below.
        if (DistanceMeter <= 0)
            return;
        // Only a sampled distance that lands exactly on a multiple of 500 earns the card, once; the
        // distance is read every quarter second, so a multiple that falls between two samples
        // earns nothing.
        if (DistanceMeter % bonusMeterStep == 0 && DistanceMeter != mLastBonusMeter)
        {
            mLastBonusMeter = DistanceMeter;
            mCharacterManager.IngameManager.WebConnection.GainSkillCard(2);
        }

    }

    private int CurrentMeterValue()
    {
        return 1;
    }

    public void CheckMissionDribble(int dribbleCount)
    {
        if (mCurrentDribbleData != null)
        {
            // Same strict rule as distance: a cost of 10 completes on the 11th reported dribble.
            if (dribbleCount > mCurrentDribbleData.MissionCost)
            {
                mCurrentData = mCurrentDribbleData;
                MissionCompleted(TimeMissionTypes.MissionDribble, mCurrentDribbleData);
                var GiftFromMission = string.Format(Localization.Localize(MissionDribbleKey), mCurrentData.MissionCost, ((TimeMissionTypes)mCurrentData.MissionType).ToString());
                IngameUIManager.ShowFeedbackLabelOnTopSide(GiftFromMission);
            }
        }
    }

    /// <summary>
    /// Kullanıcı Görevi tamamladıgında çağırılan metoddur.
    /// Görev Tipi (Mesafe,Dribble....) vb. parametre olarak gönderilir.
    /// </summary>
    private void MissionCompleted(TimeMissionTypes missionType, TimeMissionsData data)
    {
        // On a first completion this also records and saves the id, so the same goal in a later
        // run pays the reduced reward.
        bool wasCompletedBefore = CheckMission(data.Id);
        int reward;
        var rewardType = data.RewardType;

        if (wasCompletedBefore)
        {
            // The cast truncates: a RewardCost of 5 gives 0.5, so 0.
            reward = (int)(data.RewardCost * OldMissionRatio);
        }
        else
        {
            reward = data.RewardCost;
        }
        GainGiftForMissionCompleted(reward, rewardType);
        // The row is still in the map here; GetNewMission may remove it, so this must come first.
        MissionImagesDict[data].sprite = MissionSuccessSprite;

        if (OnMissionCompleted != null)
        {
            OnMissionCompleted.Invoke();
        }

        GetNewMission(missionType, data);
    }

    public void GainGiftForMissionCompleted(int rewardCost, int rewardType)
    {
        // The incoming type is overwritten, so every reward is paid as gold whatever
        // data.RewardType holds.
        rewardType = (int)TimeMissionRewardTypes.Gold;// gold olarak gönderiliyor

        IngameUIManager.IngameManager.RewardControls.OnReward((TimeMissionRewardTypes)rewardType, rewardCost);
    }

    private bool CheckMission(Guid Id)
    {
        var dataExist = oldGuid.Exists(t => t == Id);
        if (dataExist)
            return true;

        oldGuid.Add(Id);
        SaveCompletedMissions();

        return false;
    }

    private void SaveCompletedMissions()
    {
        var data = JsonConvert.SerializeObject(oldGuid);
        PlayerPrefs.SetString(OLD_TIME_ATTACK, data);
    }

    /// <summary>
    /// Daha önce tamamlanan görevlerin guid lerini PlayerPrefs ten okuyoruz.
    /// </summary>
    private void ReadOldMission()
    {
        // Default null; an empty string is handled the same way below.
        var data = PlayerPrefs.GetString(OLD_TIME_ATTACK, null);
        if (!string.IsNullOrEmpty(data))
        {
            oldGuid.Clear();
            oldGuid = JsonConvert.DeserializeObject<List<Guid>>(data);
            Debug.Log("ReadOldMission.data is reading. Data count : " + oldGuid.Count);
        }
        else
        {
            Debug.Log("ReadOldMission.data is null. Daha önce mission tamamlanmamış. Preften null dönüyor.");
        }
    }

    /// <summary>
    /// Görev tipine(Metre, Dribble) göre yeni görev getirir ve listeyi ona göre düzenler.
    /// 
    /// </summary>
    /// <param name="missionType"></param>
    /// <param name="data"></param>
    public void GetNewMission(TimeMissionTypes missionType, TimeMissionsData data)
    {
        // Example with 5 dribble goals: finishing goals 0 and 1 shows goals 3 and 4 in the freed
        // rows; finishing goal 2 hands its row to a distance goal; finishing goals 3 and 4 does
        // the same, then checks stop.
        TimeMissionsData newData = null;

        if (data.MissionType == (byte)TimeMissionTypes.MissionDribble)
        {
            currentMissionDribble++;

            if (DribbleMission.Count > missionDribbleIndex)
            {
                mCurrentDribbleData = DribbleMission[currentMissionDribble];
                newData = DribbleMission[missionDribbleIndex];
                missionDribbleIndex++;
            }
            else if (DribbleMission.Count > currentMissionDribble)
            {
                // mCurrentDribbleData is still the finished goal here, so its row is the one
                // refilled with a distance goal.
                HasMissionMeter(mCurrentDribbleData);
                mCurrentDribbleData = DribbleMission[currentMissionDribble];
            }
            else
            {
                // No dribble goals remain, so CheckMissionDribble stops checking.
                mCurrentDribbleData = null;
            }

        }
        else
        if (data.MissionType == (byte)TimeMissionTypes.MissionMeter)
        {
            currentMissionMeter++;

            if (MeterMission.Count > missionMeterIndex)
            {
                mCurrentMeterData = MeterMission[currentMissionMeter];
                newData = MeterMission[missionMeterIndex];
                missionMeterIndex++;
            }
            else if (MeterMission.Count > currentMissionMeter)
            {
                HasMissionDribble(mCurrentMeterData);
                mCurrentMeterData = MeterMission[currentMissionMeter];
            }
            else
            {
                // No distance goals remain, so CheckMissionMeter stops checking.
                mCurrentMeterData = null;
            }
        }

        // newData is null in the last two branches, so this does nothing there.
        AddNewMission(newData, data);
    }


    /// <summary>
    /// Refills the finished goal's row with the next unshown distance goal; if none remain, the row
    /// keeps its success sprite.
    /// </summary>
    private void HasMissionMeter(TimeMissionsData data)
    {
        if (MeterMission.Count > missionMeterIndex)
        {
            var newData = MeterMission[missionMeterIndex];
            missionMeterIndex++;
            AddNewMission(newData, data);
        }
    }

    private void HasMissionDribble(TimeMissionsData data)
    {
        if (DribbleMission.Count > missionDribbleIndex)
        {
            var newData = DribbleMission[missionDribbleIndex];
            missionDribbleIndex++;
            AddNewMission(newData, data);
        }
    }

    /// <summary>
    /// Butun aşamalar tamamlandığında(Coroutine, ShowAnimation, SetUIForNewMission)
    /// bir sonraki görev sıraya eklenir.
    /// 
    /// </summary>
    /// <param name="lastData">Yeni görev verisi, listenin en altına eklenecek görev</param>
    /// <param name="data">Son tamamlanan mission, bunu dictionary den atıyoruz.</param>
    private void AddNewMission(TimeMissionsData lastData, TimeMissionsData data)
    {
        // Null means nothing new to show, and the finished row stays as it is.
        if (lastData != null)
        {
            var missionImage = MissionImagesDict[data];
            MissionImagesDict.Remove(data);
            // The row's text is taken from its first child.
            StartCoroutine(StartSetMissionUICoroutine(missionImage, missionImage.transform.GetChild(0).GetComponent<Text>(), lastData));
        }
    }

    /// <summary>
    /// Coroutine ile mission tamamlandıktan sonra görev panelinde bir yukarı kabaklaması için yazıldı...
    /// Panelin bir yukarı kabaklaması için LayoutGroup permanen açık olmalı.
    /// Önceki geçiş bitmediyse (mCoroutineIsReady false) sıradaki geçiş bekletilir.
    /// </summary>
    private IEnumerator StartSetMissionUICoroutine(Image image, Text text, TimeMissionsData data)
    {
        // While another transition runs, this one waits 1.5 s per pending transition: as the
        // second pending one, it waits 3 s.
        mCurrentCoroutineCount++;

        if (!mCoroutineIsReady)
        {
            yield return new WaitForSeconds(1.5f * mCurrentCoroutineCount);
        }

        StartCoroutine(SetMissionUI(image, text, data));
        yield return null;
    }

    private IEnumerator SetMissionUI(Image image, Text text, TimeMissionsData data)
    {
        mCoroutineIsReady = false;

        // The first transition takes the last row in the list as the bottom row.
        if (LastMissionImage == null)
        {
            LastMissionImage = MissionImages[MissionImages.Count - 1]; //spriteleri değiş ve en alta tekrar gönder.
            LastMissionText = mMissionTexts[mMissionTexts.Count - 1];
        }

        // The new mission's text goes on the current bottom row before the collapse starts.
        LastMissionText.text = string.Format(Localization.Localize(((TimeMissionTypes)data.MissionType).ToString()), data.MissionCost);

        yield return new WaitForSeconds(.25f);

        // The finished row's LayoutElement becomes the collapse target for Update.
        mCurrentMission = image.GetComponent<LayoutElement>();
        mCurrentMissionText = text;

        mIsShrink = true;

        yield return new WaitForSeconds(.4f);

        mIsShrink = false;
        // After the collapse, the row's text is shown again and its height is restored.
        mCurrentMissionText.gameObject.SetActive(true);

        mCurrentMission.minHeight = TimeMissionUIHeight;

        // The new mission is mapped to the bottom row written above, so completing it marks that
        // row.
        MissionImagesDict.Add(data, LastMissionImage);

        // The finished row becomes the next bottom row: it gets the wait sprite, moves to sibling
        // index MissionCount, and will receive the next new mission's text.
        LastMissionImage = image;
        LastMissionImage.sprite = MissionWaitSprite;

        LastMissionText = text;

        LastMissionImage.transform.SetSiblingIndex(MissionCount);

        mCoroutineIsReady = true;

        mCurrentCoroutineCount--;
    }

    private void Update()
    {
        // mCurrentMission is assigned before mIsShrink is set, so it is never null here.
        if (mIsShrink && mCurrentMission.minHeight > 0)
        {
            if (mCurrentMission.minHeight < (TimeMissionUIHeight / 2))
            {
                if (mCurrentMissionText.gameObject.activeInHierarchy)
                    mCurrentMissionText.gameObject.SetActive(false);
            }

            // With t = deltaTime × 10, at 60 fps t is about 0.167: 50 → 41.7 → 34.7 → 28.9 → 24.1,
            // so the text hides on the fifth frame, and about 24 frames over 0.4 s leave the
            // height under 1 before it is reset.
            mCurrentMission.minHeight = Mathf.Lerp(mCurrentMission.minHeight, 0, Time.deltaTime * 10);
        }
    }
}
