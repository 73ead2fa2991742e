/*
 * Shows short animated feedback in the game: a success or fail dribble text, a time-mission text,
 * and a goal or miss effect. Initialize must run before the text methods, since it caches the
 * Animation component of each text object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFeedBackLabel : FootballBehaviour
{
    IngameUIManager mIngameUIManager;
    public Text DribbleSuccessText;
    public Text DribbleFailText;
    public Text TimeMissionFeedback;

    public Animation GoalSuccessAnim;
    public Animation GoalFailAnim;

    Animation mSuccessAnim;
    Animation mFailAnim;
    Animation mTimeMissionAnim;


    public void Initialize(IngameUIManager ingameUIManager)
    {
        mIngameUIManager = ingameUIManager;

        mSuccessAnim = DribbleSuccessText.GetComponent<Animation>();
        mFailAnim = DribbleFailText.GetComponent<Animation>();
        mTimeMissionAnim = TimeMissionFeedback.GetComponent<Animation>();
    }
    /// <summary>
    /// When isTrick is true the text goes on the success label; when it is false it goes on the
    /// fail label.
    /// </summary>
    public void ShowFeedbackLabelOnTopSide(string text, bool isTrick)
    {
        if (isTrick)
        {
            DribbleSuccessText.text = text;
            mSuccessAnim.Play();
        }
        else
        {
            DribbleFailText.text = text;
            mFailAnim.Play();
        }
    }

    public void ShowTimeMissionFeedback(string text)
    {
        TimeMissionFeedback.text = text;
        mTimeMissionAnim.Play();
    }

    /// <summary>
    /// Both goal animations are assigned directly as fields, so this method does not depend on
    /// Initialize.
    /// </summary>
    public void ShowGoalEffectLabel(bool isGoal)
    {
        if (isGoal)
        {
            GoalSuccessAnim.Play();
        }
        else
        {
            GoalFailAnim.Play();
        }
    }

}
