/*
 * Handles what happens after a shot. It records from the goal event whether the shot scored, plays
 * the happy or unhappy reaction and reports its length, and later resets the players for the next
 * attempt. Initialize must run first, because it stores the managers and subscribes to the goal
 * event and to the flashback fade-in and fade-out events; OnDestroy removes those subscriptions.
 * RestartGame sets mListeningEvents, and only while that flag is set do the fade handlers act: the
 * reset places the players again and starts a four-second fade-out, and the fade-out handler
 * re-enables movement and clears the flag.
 */
using UnityEngine;
using Player;

public class ShotSystem : MonoBehaviour
{
    IngameManager mIngameManager;
    PlayerMovement mPlayerMovement;

    bool isGoal;

    float mCurrentAnimationLenght;

    bool mListeningEvents;

    public void Initialize(IngameManager ingameManager, PlayerMovement playerMovement)
    {
        mIngameManager = ingameManager;
        mPlayerMovement = playerMovement;

        mIngameManager.CharacterManager.GoalManager.OnGoal += Goal;
        mIngameManager.IngameUIManager.FlashBack.OnAfterShotFadeIn += RestartAfterOnFadeIn;
        mIngameManager.IngameUIManager.FlashBack.OnAfterShotFadeOut += StartFreshOnFadeOut;


    }

    void Goal(bool goal)
    {
        // AfterShot reads this stored result. The goal event must arrive before AfterShot is
        // called, or the reaction will reflect the previous shot.
        isGoal = goal;
    }

    /// <summary>
    /// Returns the length of the reaction clip through duration so the caller can wait for it. The
    /// same "Happy" or "Unhappy" trigger name drives both the player's state machine and the
    /// forward's animator.
    /// </summary>
    public void AfterShot(out float duration)
    {
        string happyOrUnhappy;
        if (isGoal)
        {
            happyOrUnhappy = "Happy";
			mIngameManager.WebConnection.SoundManager.PlaySupportSounds(SupportSoundTypes.GOL_SEYIRCI);


        }
        else
        {
            happyOrUnhappy = "Unhappy";
        }
        mIngameManager.CharacterManager.GoalTime(isGoal);
        mPlayerMovement.SetEffortOnCards();
        mIngameManager.IngameUIManager.ShowFeedBackLabel.ShowGoalEffectLabel(isGoal);
        mPlayerMovement.StartTriggerAnimationWitoutState(happyOrUnhappy);
        mCurrentAnimationLenght = mPlayerMovement.PlayerStateMachine.GetAnimationLength(happyOrUnhappy);
        mPlayerMovement.ForverPlayer.ForvetAnimator.SetTrigger(happyOrUnhappy);

        duration = mCurrentAnimationLenght;
    }

    public void ShotTime()
    {

    }
    public void GoalKeeperTime()
    {

    }
    public void HappyPlayerTime()
    {

    }
    /// <summary>
    /// The flag is set before the direct reset call, because RestartAfterOnFadeIn does nothing
    /// while it is false. The tutorial branch then advances the training step, while the other
    /// branch lifts the substitution stop instead.
    /// </summary>
    public void RestartGame()
    {
        if(mIngameManager.IsTutorial)
        {
            mListeningEvents = true;
            RestartAfterOnFadeIn();
            ((TrainingMode)mIngameManager.CurrentGameMode).SetTutorialStepAfterGoal();
        }
        else
        {
            Debug.Log("RestartGame");
            mListeningEvents = true;
            RestartAfterOnFadeIn();
            mIngameManager.EnemySpawn.StopSubstitution = false;
        }

    }
    void RestartAfterOnFadeIn()
    {
        if(mListeningEvents)
        {
            mPlayerMovement.transform.eulerAngles = Vector3.zero;

            // Once the mission is completed, the player is neither returned to idle nor moved to
            // the starting spot. The fade-out and the ball and keeper reset still run.
            if (!mIngameManager.MissionCompleted)
            {
                mIngameManager.CharacterManager.PlayerMovement.StartGame = false;
                mPlayerMovement.PlayerStateMachine.ChangeState(PlayerState.Idle, false);
                mPlayerMovement.SetFirstPositionAfterGoal();

                mIngameManager.CharacterManager.SpecialPause = false;
            }

            
            mIngameManager.IngameUIManager.FlashBack.StartFadeOut(4f);

            mPlayerMovement.SetPlayerBallInShot(true);
            mIngameManager.GoalKeeper.ResetGoalKeeperAnimation();

        }


    }

    void StartFreshOnFadeOut()
    {
        if(mListeningEvents)
        {
            mIngameManager.EnemySpawn.CanMovement = true;
            mIngameManager.CharacterManager.PlayerMovement.StartGame = true;

            // With the flag cleared, later fade events are ignored until the next RestartGame.
            mListeningEvents = false;

            mIngameManager.IngameUIManager.ButtonBoost.SetButtonActivationTo(true);

        }

    }


    /// <summary>
    /// Unsubscribes only where every object in the chain is non-null. Before Initialize,
    /// mIngameManager is null, so nothing is removed.
    /// </summary>
    void OnDestroy()
    {
        if (mIngameManager != null)
        {
            if (mIngameManager.CharacterManager != null && mIngameManager.CharacterManager.GoalManager != null)
            {
                mIngameManager.CharacterManager.GoalManager.OnGoal -= Goal;
            }
            if (mIngameManager.IngameUIManager != null && mIngameManager.IngameUIManager.FlashBack != null)
            {
                mIngameManager.IngameUIManager.FlashBack.OnAfterShotFadeIn -= RestartAfterOnFadeIn;
                mIngameManager.IngameUIManager.FlashBack.OnAfterShotFadeOut -= StartFreshOnFadeOut;
            }
        }
    }

}
