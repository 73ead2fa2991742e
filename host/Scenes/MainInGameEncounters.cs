using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// scnMainInGame's encounter parts: the animator states that carry a trick, a shot or a cross on to
/// the striker and the keeper, the effects and card sprites the cards name, the feedback labels and
/// the unlock and not-enough-cards dialogs.
/// </summary>
public static partial class MainInGameScene
{
    private const float mClipLength = 1f;
    private static readonly string[] mTricks = { "Tazi", "RainBow", "BacakArasi", "TopYurume", "Tokez", "Tricked" };
    private static readonly string[] mShots = { "GeriSut", "KaldirKafa", "RainBowSut", "SimsekSut" };
    private static readonly string[] mPlayerClips = { "SolOrta", "SagOrta", "Happy", "Unhappy" };
    private static readonly string[] mFinishes = { "Kafa", "Solucan", "Rovasata", "Pervane", "Elustu", "Bisiklet", "Vole", "Parenda", "Sut", "TornadoKafa" };
    private static readonly string[] mDives = { "LeftHigh", "LeftLow", "RightHigh", "RightLow" };

    /// <summary>The player's model: trick states hand back to the run, shot states to the keeper; its clips give the lengths.</summary>
    private static Animator PlayerModel(Transform player)
    {
        var animator = SceneWiring.Add<Animator>("Model", player);
        foreach (string name in mTricks)
            animator.AddState(name, mClipLength, new PlayerTrickAnimationState());
        foreach (string name in mShots)
            animator.AddState(name, mClipLength, new PlayerShotAnimationState());
        foreach (string name in mPlayerClips)
            animator.AddState(name, mClipLength);
        animator.runtimeAnimatorController = new RuntimeAnimatorController
        {
            animationClips = mTricks.Concat(mShots).Concat(mPlayerClips).Select(n => new AnimationClip { name = n, length = mClipLength }).ToArray()
        };
        return animator;
    }

    /// <summary>The striker before the goal: a finish state per cross side and card animation.</summary>
    private static void Striker(Transform match)
    {
        var striker = SceneWiring.Add<ForverPlayer>("ForverPlayer", match);
        striker.transform.position = new Vector3(126f, 0f, 0f);
        striker.ForvetAnimator = SceneWiring.Add<Animator>("Model", striker.transform);
        foreach (string name in mFinishes.SelectMany(n => new[] { "Left" + n, "Right" + n }))
            striker.ForvetAnimator.AddState(name, 1.5f, new ForvetAnimationState());
    }

    /// <summary>The keeper: a dive state per corner, whose end hands on to the goal or the save.</summary>
    private static void Keeper(Transform match)
    {
        var keeper = SceneWiring.Add<GoalKeeper>("GoalKeeper", match);
        keeper.transform.position = new Vector3(138f, 0f, 0f);
        keeper.GoalKeeperAnimator = SceneWiring.Add<Animator>("Model", keeper.transform);
        foreach (string name in mDives)
            keeper.GoalKeeperAnimator.AddState(name, mClipLength, new AnimationAfterGoalKeeper());
    }

    /// <summary>The effects the card moves play, in their enums' order.</summary>
    private static void Effects(EffectManager effects)
    {
        effects.BallHitParticles = SceneWiring.Children<ParticleSystem>(effects.transform, "BallHitParticle", Enum.GetValues(typeof(BallHitEffects)).Length);
        effects.CardParticles = SceneWiring.Children<ParticleSystem>(effects.transform, "CardParticle", Enum.GetValues(typeof(CardEffects)).Length);
        effects.CharacterParticles = SceneWiring.Children<ParticleSystem>(effects.transform, "CharacterParticle", Enum.GetValues(typeof(CharacterEffects)).Length);
    }

    /// <summary>Card sprites named as the cards' images, the dribble labels, the unlock dialog and the not-enough-cards close button.</summary>
    private static void CardDialogs(IngameUIManager ui, CardManager cards)
    {
        string cardData = ((TextAsset)Resources.Load("Cards")).text;
        cards.CardGraphicSettings = SceneWiring.Add<CardGraphicSettings>("CardGraphicSettings", cards.transform);
        cards.CardGraphicSettings.CardSprites = Regex.Matches(cardData, "\"ImageName\":\\s*\"(\\w+)\"").Select(m => m.Groups[1].Value).Distinct()
            .Select(name => (Sprite)SceneWiring.Placeholder(typeof(Sprite), name)).ToArray();

        Transform labels = ui.ShowFeedBackLabel.transform;
        ui.ShowFeedBackLabel.DribbleSuccessText = SceneWiring.Animated(SceneWiring.Create("DribbleSuccess", labels, typeof(Text)), "DribbleSuccess").GetComponent<Text>();
        ui.ShowFeedBackLabel.DribbleFailText = SceneWiring.Animated(SceneWiring.Create("DribbleFail", labels, typeof(Text)), "DribbleFail").GetComponent<Text>();
        ui.ShowFeedBackLabel.GoalSuccessAnim = SceneWiring.Animated(SceneWiring.Create("GoalSuccess", labels), "GoalSuccess").GetComponent<Animation>();
        ui.ShowFeedBackLabel.GoalFailAnim = SceneWiring.Animated(SceneWiring.Create("GoalFail", labels), "GoalFail").GetComponent<Animation>();

        ui.PanelUnlockCard = SceneWiring.Create("PanelUnlockCard", ui.transform, typeof(CanvasGroup), typeof(PanelMenuUnlock)).GetComponent<PanelMenuUnlock>();
        ui.PanelUnlockCard.CanvasGroup.alpha = 0f;
        ui.PanelUnlockCard.CancelButtons = SceneWiring.Children<Button>(ui.PanelUnlockCard.transform, "CancelButton", 1);
        SceneWiring.Add<Button>("CloseButton", ui.Panels[(int)InGamePanels.NotEnoughCard].transform).onClick.AddListener(ui.ClosePanel);
    }
}
