/*
 * Runs the in-game card choice panel. Initialize creates one hidden card view per
 * WebConnection.CardsCount. SetCards pauses play, fills the views with the character's enemy, shot
 * or cross-ball cards sorted by SortingOrder, and wires each view's click to the matching handler.
 * A purchased card is applied at once. An unpurchased one opens an unlock panel if both skill
 * points and trophies cover its costs; otherwise a not-enough panel opens that reopens the card
 * panel. Applying a card rolls its outcome from Ratio, changes effort, closes the panel, starts
 * the card's animation and stores 1 in PlayerPrefs under the card's name. Unlocking does the same,
 * then deducts the costs and sets Time.timeScale back to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CardManager : FootballBehaviour
{

    #region Events

    public event Action<float> OnDecreaseEffor;

    public event Action<int> OnSkillCardClicked;

    #endregion

    public CardProperty CardProperty;
    public List<CardProperty> CardProperties;

    private List<CardItem> AllCards = new List<CardItem>();
    public PlayGame PlayGame;
    public CardGraphicSettings CardGraphicSettings;
    public CanvasGroup EnemyGroup;
    private CharacterManager mCharacterManager;
    public Sprite LockSprite;
    public Sprite UnLockSprite;
    public Transform CardContentParent;
    public Text PanelDescText;
    /// <summary>
    /// Gap placed before, between and after the cards when InitCards sizes the scroll content.
    /// </summary>
    private float spaceValue = 20f;
    public CharacterManager CharacterManager
    {
        get
        {
            return mCharacterManager;
        }
    }
    /// <summary>
    /// Resolved through mCharacterManager on every read, so it works only after Initialize has
    /// stored the character manager.
    /// </summary>
    private IngameUIManager mIngameUIManager
    {
        get
        {
            return mCharacterManager.IngameManager.IngameUIManager;
        }
    }
    public int EnemyCardOpenCount;
    private WebConnection mWebConnection;
    /// <summary>
    /// Order matters here. mWebConnection must be set before CardsInstantiate reads CardsCount, and
    /// the sprite lookup must be built before any card view calls GetSpriteByName.
    /// </summary>
    public void Initialize(CharacterManager characterManager)
    {
        mWebConnection = WebConnection.Instance;

        mCharacterManager = characterManager;
        CardGraphicSettings.Initialize();
        CardsInstantiate();
        CloseCardCanvasGroups();

    }

    private void CloseCardCanvasGroups()
    {
        EnemyGroup.Close();
    }

    /// <summary>
    /// Outcome of the last enemy card. ApplyEnemyCard sets it before calling ClosedCardPanel, which
    /// passes it to the feedback label.
    /// </summary>
    private bool mIsTrick;

    internal CardType mCurrentCardType;
    /// <summary>
    /// The type is stored first so that ClosedCardPanel can later tell whether an enemy card was
    /// shown and refresh the feedback label.
    /// </summary>
    public void SetCards(CardType cardType)
    {
        mCurrentCardType = cardType;
        OpenedCardPanel();
        EnemyGroup.Open();
        switch (cardType)
        {
            case CardType.Enemy:
                EnemyCardType(cardType);
                break;
            case CardType.Shot:
                ShotCardType(cardType);
                WebConnection.Instance.SoundManager.StopPlayerInteractionSounds();
                break;
            case CardType.CrossBall:
                CrossBallType(cardType);
                WebConnection.Instance.SoundManager.StopPlayerInteractionSounds();
                break;
        }
    }

    /// <summary>
    /// Freezes play only while the match is not finished. A timeScale of 0 stops time-scaled
    /// updates, and the player speed is set to 0, which clamps the animator speed to 0.1.
    /// </summary>
    private void OpenedCardPanel()
    {
        bool isFinish = PlayGame.IsFinishGame();
        if (!isFinish)
        {
            Time.timeScale = 0;
            PlayGame.StartTimer = false;
            CharacterManager.SetPlayerSpeedWithAnimationSpeed(0f);
        }
    }

    /// <summary>
    /// Restarts the timer only in RunToGoal and CupMode. It closes every pooled view, not only the
    /// ones used, so the next InitCards starts with all views hidden.
    /// </summary>
    public void ClosedCardPanel()
    {
        if (mIngameUIManager.IngameManager.CurrentGameType == GameType.RunToGoal || mIngameUIManager.IngameManager.CurrentGameType == GameType.CupMode)
        {
            PlayGame.StartTimer = true;
        }

        foreach (CardProperty card in CardProperties)
        {
            card.CanvasGroup.Close();
        }

        mIngameUIManager.OpenPanel(InGamePanels.HUD);

        if (mCurrentCardType == CardType.Enemy)
            mIngameUIManager.RefreshFeedbackLabel(mIsTrick);
    }

    public void EnemyCardType(CardType cardType)
    {
       InitCards(cardType);
       PanelDescText.text = Localization.Localize("EnemyCardChoose");
    }

    public void ShotCardType(CardType cardType)
    {
        InitCards(cardType);
        PanelDescText.text = Localization.Localize("ShotCardChoose");
    }

    public void CrossBallType(CardType cardType)
    {
        InitCards(cardType);
        PanelDescText.text = Localization.Localize("CrossBallCardChoose");
    }

    /// <summary>
    /// The pool size is fixed here. InitCards indexes CardProperties directly, so no card list may
    /// hold more cards than the pool has views. A second call appends another full set of views.
    /// </summary>
    public void CardsInstantiate()
    {
        int count = mWebConnection.CardsCount;
        for (int i = 0; i < count; i++)
        {
            CardProperty card = Instantiate(CardProperty);
            card.transform.SetParent(CardContentParent.transform);
            card.GetComponent<RectTransform>().localScale = Vector3.one;
            card.CanvasGroup.Close();
            CardProperties.Add(card);
        }
    }

    public void InitCards(CardType cardType)
    {
        // AllCards is rebuilt on each call. OrderBy is stable, so cards with equal SortingOrder
        // keep their order from WebConnection's list.
        AllCards.Clear();

        AllCards.AddRange(GetCards(cardType));

        AllCards = AllCards.OrderBy(x => x.SortingOrder).ToList();

        int listCount = AllCards.Count;

        float width = 0;

        // Only the first listCount views are opened and filled; the rest stay closed.
        for (int i = 0; i < listCount; i++)
        {
            CardProperty card = CardProperties[i];
            card.CanvasGroup.Open();
            card.transform.SetParent(CardContentParent.transform);
            RectTransform cardRect = card.GetComponent<RectTransform>();
            cardRect.localScale = Vector3.one;

            CardItem cardItem = AllCards[i];
            SetCardProperty(card.GetComponent<CardProperty>(), cardItem, cardType);

            // Takes the width from the last card, which assumes every card view has the same
            // width.
            width = cardRect.sizeDelta.x;
        }
        RectTransform contentRect = CardContentParent.GetComponent<RectTransform>();
        // Example: 3 cards of width 200 give 3 * 200 + 4 * 20 = 680. With no cards the width is 0
        // + 1 * 20 = 20.
        contentRect.sizeDelta = new Vector2((AllCards.Count * width) + (AllCards.Count + 1) * spaceValue, contentRect.sizeDelta.y);
    }

    /// <summary>
    /// For a card type not listed below, clickEvent stays null and the card gets no handler.
    /// </summary>
    private void SetCardProperty(CardProperty card, CardItem cardItem, CardType cardType)
    {
        Action<CardProperty> clickEvent = null;
        switch (cardType)
        {
            case CardType.Enemy:
                clickEvent = OnClickEnemyCard;
                break;
            case CardType.Shot:
                clickEvent = OnClickShotCard;
                break;
            case CardType.CrossBall:
                clickEvent = OnClickCrossBallCard;
                break;
        }

        card.SetCard(cardItem, this, clickEvent);
    }

    /// <summary>
    /// Random.Range with ints returns 0 to 99, and the check succeeds on chance &lt;= ratio. A
    /// ratio of 30 therefore succeeds on 31 of 100 values, a ratio of 0 still succeeds on 1 of 100,
    /// and a ratio of 99 or more always succeeds. In the tutorial the check always succeeds.
    /// </summary>
    private bool EnemyTrickCalculate(float ratio)
    {
        if (CharacterManager.IngameManager.IsTutorial)
        {
            return true;
        }
        int chance = UnityEngine.Random.Range(0, 100);

        return chance <= ratio;
    }

    /// <summary>
    /// Any type not matched falls back to the enemy card list.
    /// </summary>
    private List<CardItem> GetCards(CardType cardType)
    {
        switch (cardType)
        {
            case CardType.Enemy:
                return mWebConnection.CurrentCharacterCards.EnemyCards;
            case CardType.Shot:
                return mWebConnection.CurrentCharacterCards.ShotCards;
            case CardType.CrossBall:
                return mWebConnection.CurrentCharacterCards.CrossBallCards;
            default:
                return mWebConnection.CurrentCharacterCards.EnemyCards;
        }

    }

    #region Enemy Card

    /// <summary>
    /// Both the skill cost and the trophy cost must be covered to offer the unlock panel, which
    /// calls OnUnlockEnemyCardClicked back with this card.
    /// </summary>
    public void OnClickEnemyCard(CardProperty card)
    {
        if (card.PurchaseState == PurchaseStates.Purchased)
        {
            ApplyEnemyCard(card);
        }
        else
        {
            if (card.SkillCost <= mWebConnection.CharacterSkillPoint && card.TrophyCost <= mWebConnection.CharacterTrophy)
            {
                mIngameUIManager.OpenUnlockCardPanel(card.SkillCost, card.TrophyCost, OnUnlockEnemyCardClicked, card);
            }
            else
            {
                mIngameUIManager.OpenPanel(InGamePanels.NotEnoughCard, ReOpenCardPanel);
            }
        }
    }

    private void ReOpenCardPanel()
    {
        mIngameUIManager.OpenCardPanel();
    }

    public void DecreaseEffor(CardProperty card)
    {

    }

    /// <summary>
    /// A dribble-past is counted whatever the outcome. A failure plays the negative fan sound and
    /// takes away EffortLoseValue. A success plays the positive fan sound, plays the ball-hit
    /// effect named by ImageName and adds EffortGainValue.
    /// </summary>
    public void ApplyEnemyCard(CardProperty card)
    {
        mIngameUIManager.IngameManager.CurrentGameMode.OnClickCard(card);

        mIsTrick = EnemyTrickCalculate(card.Ratio);

        CharacterManager.IncreaseDribblePastCount();

        if (!mIsTrick)
        {
            CharacterManager.IngameManager.WebConnection.SoundManager.PlayFanSound(FanSoundTypes.CALIM_NEGATIF);
            mIngameUIManager.EfforController.DecreaseEffor(card.EffortLoseValue);
        }
        else
        {
            CharacterManager.IngameManager.WebConnection.SoundManager.PlayFanSound(FanSoundTypes.CALIM_POZITIF);
            mIngameUIManager.IngameManager.EffectManager.PlayBallHit(card.ImageName);
            mIngameUIManager.EfforController.IncreaseEffor(card.EffortGainValue);
        }

        // Must come after mIsTrick is set so that the feedback label shows this card's result.
        ClosedCardPanel();

        mCharacterManager.PlayerMovement.CollisionEnemyForAnimationState(card.AnimationName, mIsTrick);
        PlayerPrefs.SetInt(card.Name, 1);

    }

    /// <summary>
    /// The card is applied before its costs are deducted, then the game is unpaused.
    /// </summary>
    public void OnUnlockEnemyCardClicked(CardProperty card)
    {
        ApplyEnemyCard(card);
        mWebConnection.DecreaseSkillCard(card.SkillCost);
        mWebConnection.DecreaseThrophy(card.TrophyCost);
        Time.timeScale = 1f;
    }

    #endregion

    #region Shot Card 

    /// <summary>
    /// Enemies are made passive before the purchase check, so this also happens when the unlock or
    /// not-enough panel opens instead.
    /// </summary>
    public void OnClickShotCard(CardProperty card)
    {
        mIngameUIManager.IngameManager.EnemySpawn.AllPassiveMode();
        if (card.PurchaseState == PurchaseStates.Purchased)
        {
            CharacterManager.IngameManager.WebConnection.SoundManager.PlayPlayerInteractionSound(PlayerInteractions.ORTA_SUT_VURUS,false);
            ApplyShotCard(card);
        }
        else
        {
            if (card.SkillCost <= mWebConnection.CharacterSkillPoint && card.TrophyCost <= mWebConnection.CharacterTrophy)
            {
                mIngameUIManager.OpenUnlockCardPanel(card.SkillCost, card.TrophyCost, OnUnlockShotCardClicked, card);
            }
            else
            {
                mIngameUIManager.OpenPanel(InGamePanels.NotEnoughCard, ReOpenCardPanel);
            }
        }
    }

    /// <summary>
    /// Turns the player to face along the line from the goalkeeper to the player, then adds 90
    /// degrees of yaw and zeroes pitch and roll. For example, a direction along +x gives yaw 90,
    /// which becomes 180.
    /// </summary>
    public void ApplyShotCard(CardProperty card)
    {

        Vector3 playerPos = mIngameUIManager.IngameManager.CharacterManager.PlayerMovement.transform.position;
        Vector3 goalKeeperPos = mIngameUIManager.IngameManager.GoalKeeper.transform.position;

        Vector3 dir = (playerPos - goalKeeperPos).normalized;
        mIngameUIManager.IngameManager.CharacterManager.PlayerMovement.transform.rotation = Quaternion.LookRotation(dir);
        mIngameUIManager.IngameManager.CharacterManager.PlayerMovement.transform.eulerAngles = new Vector3(0f, mIngameUIManager.IngameManager.CharacterManager.PlayerMovement.transform.eulerAngles.y + 90f, 0f);

        mIngameUIManager.IngameManager.CurrentGameMode.OnClickCard(card);

        // The goal roll decides whether the card's gain or its loss is handed to the player
        // movement as effort.
        var isGoal = mCharacterManager.GoalManager.GoalCalculations(card.Ratio);

        var effort = (isGoal) ? card.EffortGainValue : card.EffortLoseValue;

        CharacterManager.PlayerMovement.ReadyEffortOnCards(isGoal, effort);

        ClosedCardPanel();

        SendAnimatorNameToPlayer(card.AnimationName);
        Debug.Log(card.AnimationName);
        mIngameUIManager.IngameManager.FollowCamera.StartCameraMovementToPlayerShot();
        // After the shot, substitutions stop and all enemies are halted.
        mIngameUIManager.IngameManager.EnemySpawn.StopSubstitution = true;
        mIngameUIManager.IngameManager.EnemySpawn.StopAllEnemies();

        PlayerPrefs.SetInt(card.Name, 1);
    }

    /// <summary>
    /// Same order as the enemy unlock: apply the card, deduct skill points and trophies, then
    /// restore Time.timeScale to 1.
    /// </summary>
    public void OnUnlockShotCardClicked(CardProperty card)
    {
        ApplyShotCard(card);
       
        mWebConnection.DecreaseSkillCard(card.SkillCost);
        mWebConnection.DecreaseThrophy(card.TrophyCost);
        Time.timeScale = 1f;
    }

    #endregion

    #region Cross Ball Card

    /// <summary>
    /// OpenForverPlayer and the passive enemy mode run before the purchase check, so they also take
    /// effect when no card is applied.
    /// </summary>
    public void OnClickCrossBallCard(CardProperty card)
    {
        mCharacterManager.PlayerMovement.OpenForverPlayer();

        mIngameUIManager.IngameManager.EnemySpawn.AllPassiveMode();
        if (card.PurchaseState == PurchaseStates.Purchased)
        {
            ApplyCrossBallCard(card);
            CharacterManager.IngameManager.WebConnection.SoundManager.PlayPlayerInteractionSound(PlayerInteractions.ORTA_SUT_VURUS, false);
        }
        else
        {
            if (card.SkillCost <= mWebConnection.CharacterSkillPoint && card.TrophyCost <= mWebConnection.CharacterTrophy)
            {
                mIngameUIManager.OpenUnlockCardPanel(card.SkillCost, card.TrophyCost, OnUnlockCrossBallCardClicked, card);
            }
            else
            {
                Debug.Log("OnClickCrossBallCard : Skill point not enough");
                mIngameUIManager.OpenPanel(InGamePanels.NotEnoughCard, ReOpenCardPanel);
            }
        }
    }

    /// <summary>
    /// Unlike the shot card, this does not turn the player or stop enemies. The effort is handed
    /// over only after the panel closes and the animation starts.
    /// </summary>
    public void ApplyCrossBallCard(CardProperty card)
    {
        mIngameUIManager.IngameManager.CurrentGameMode.OnClickCard(card);
        var isGoal = mCharacterManager.GoalManager.GoalCalculations(card.Ratio);

        ClosedCardPanel();

        SendAnimatorNameToPlayer(card.AnimationName);
        PlayerPrefs.SetInt(card.Name, 1);

        var effort = (isGoal) ? card.EffortGainValue : card.EffortLoseValue;

        CharacterManager.PlayerMovement.ReadyEffortOnCards(isGoal, effort);
    }

    public void OnUnlockCrossBallCardClicked(CardProperty card)
    {
        ApplyCrossBallCard(card);
        
        mWebConnection.DecreaseSkillCard(card.SkillCost);
        mWebConnection.DecreaseThrophy(card.TrophyCost);
        Time.timeScale = 1f;
    }

    #endregion

    private void SendAnimatorNameToPlayer(string animatorName)
    {
        mCharacterManager.PlayerMovement.StartAnimationState(animatorName);
    }

}
