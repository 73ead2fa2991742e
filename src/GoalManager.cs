/*
 * Decides whether a shot scores and reports the result. GoalCalculations rolls against a ratio,
 * settles a pending marked goal and raises OnGoal; on goals it also stamps the game time and
 * grants skill cards for four goals within sixty seconds. PlayGoalTextEffect shows localized
 * success or fail text with a random clip. Initialize must run first, because it sets the
 * CharacterManager and creates the time list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GoalManager : MonoBehaviour
{
    public event Action<bool> OnGoal;
    public event Action OnMarkedGoal;

    public Text GoalEffectText;
    public Color GoalFailTextColor;
    public Color GoalSuccessTextColor;
    public Animation GoalEffectAnimation;
    public AnimationClip[] GoalEffectAnimationClips;

    public CharacterManager CharacterManager { get; set; }
    
    private System.Collections.Generic.List<int> mGoalTimeList;

    public int GoalCount;
    public int mOneMinuteGain = 5;

    public bool IsGoal { get; set; }
    public bool IsMarkedGoal { get; set; }
    public int MarkedGoalCount { get; set; }

    public void Initialize(CharacterManager characterManager)
    {
        CharacterManager = characterManager;
        mGoalTimeList =  new System.Collections.Generic.List<int>();
    }

    public bool GoalCalculations(float ratio)
    {
        // Integer Range excludes the max, so rand is 0–99 and rand <= ratio succeeds on
        // floor(ratio)+1 values. Ratio 30 scores on 31 of 100 values, and even ratio 0 scores when
        // rand is 0.
        int rand = UnityEngine.Random.Range(0, 100);
        IsGoal = rand <= ratio;

        // A pending marked shot is spent on this roll whether or not it scores. It is checked
        // before the tutorial override, so a forced tutorial goal counts as marked only if the
        // roll itself hit.
        if (IsMarkedGoal)
        {
            IsMarkedGoal = false;
            if (IsGoal)
            {
                MarkedGoalCount++;
                if (OnMarkedGoal != null)
                {
                    OnMarkedGoal();
                }      
            }
        }

        if (CharacterManager.IngameManager.IsTutorial)
        {
            IsGoal = true;
        }

        GoalSuccess(IsGoal);
        
        if (IsGoal)
        {
            
            mGoalTimeList.Add(CharacterManager.IngameManager.PlayGame.CurrentGameTime_Sec);

            // Compares the newest stamp with the fourth newest. Times 10, 30, 50, 65 give 55 and
            // grant the cards. Times 10, 30, 50, 80 give 70, so the list is kept, and a goal at 85
            // then gives 85 - 30 = 55.
            if (mGoalTimeList.Count >= 4)
            {
                
                int fark = mGoalTimeList[mGoalTimeList.Count - 1] - mGoalTimeList[mGoalTimeList.Count - 4];
                if (fark <= 60)
                {       
                    CharacterManager.IngameManager.WebConnection.GainSkillCard(mOneMinuteGain);
                    Debug.Log("1 dakikada 4 gol oldu CharacterSkill.mOneMinuteGain kadar skill kart kazanmalısın");
                    
                    // Clearing means the next reward needs four fresh goals.
                    mGoalTimeList.Clear();
                    
                }
                else
                {
                    Debug.Log("4 gol attın ama maalesef 1 dakika içinde olmadığı için skill kart kazanamadın !!");
                }
                
            }
            
        }

        return IsGoal;
    }

    public void GoalSuccess(bool goal)
    {
        if (OnGoal != null) OnGoal(goal);
    }

    public void PlayGoalTextEffect(bool isGoal)
    {
        if (isGoal)
        {
            GoalEffectText.text = Localization.Localize("GoalSuccessEffectText");
            GoalEffectText.color = GoalSuccessTextColor;
        }
        else
        {
            GoalEffectText.text = Localization.Localize("GoalFailEffectText");
            GoalEffectText.color = GoalFailTextColor;
        }

        GoalEffectAnimation.gameObject.SetActive(true);

        AnimationClip randomAnimation = GoalEffectAnimationClips[UnityEngine.Random.Range(0, GoalEffectAnimationClips.Length)];

        GoalEffectAnimation.clip = randomAnimation;
        GoalEffectAnimation.Play();
    }
}
