/*
 * Fills four stat sliders from a CharacterItem. The energy slider depends on the current game
 * type: RunToGoal and Training use the run-to-goal effort rate, TimeAttack and CupMode use their
 * own rates, and any other type uses 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSlider : MonoBehaviour
{
    public Slider Speed, Dribble, Energy, Shoot;
    private const float mMaxSpeedValue = 10f;
    private const float mMaxDribbleValue = 100f;
    private const float mMaxEnergyValue = 100f;
    private const float mMaxShootValue = 10f;

    public void SetPlayerSliders(Characters.CharacterItem character)
    {
        float effort = 1;
        switch (WebConnection.Instance.GameType)
        {
            case GameType.RunToGoal:
            case GameType.Training:
                effort = character.EffortRateRunToGoal;
                break;
            case GameType.TimeAttack:
                effort = character.EffortRateTimeAttack;
                break;
            case GameType.CupMode:
                effort = character.EffortRateCupMode;
                break;
        }

        // Speed and Shoot are scaled by 0.1 and Dribble by 0.01, so Speed 7 gives 0.7.
        Speed.value = 0.1f * character.Speed;
        Dribble.value = 0.01f * character.Dribble;
        // A higher effort rate lowers energy. Effort 3 gives (10 - 3) * 10 / 100 = 0.7, and the
        // default 1 gives 0.9.
        Energy.value = ((10 - effort) * 10) / mMaxEnergyValue;
        Shoot.value = 0.1f * character.Shoot;
    }
}
