/*
 * Holds a player's effort value, which drains once per second after movement starts and animates
 * its slider toward each new target. Initialize subscribes to the movement, card-decrease and
 * pickup events and seeds the value. UpdateEffor, DecreaseEffor, IncreaseEffor and FullEffort all
 * retarget one shared tween through EffortSliderPrerequisitesBeforeStart, and
 * StartEffortSliderMotion plays it each frame and commits CurrentEffort when it ends. While the
 * tween runs, RefreshColor moves the bar between three bands: at or above half, 10 to 50 percent,
 * and below 10 percent. On each band entry it changes colors, the refill button and alerts once.
 * OnDisable drops the event subscriptions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EffortController : MonoBehaviour
{
	public IngameUIManager IngameUiManager;
	public int RefillCost;
	public Text CurrentEffortLabel;
	public Slider EffortSlider;
	public Image[] FillImages;
	public Animation EffortIcon;
	public Text EffortFeedbackText;
	public Color FullColor;
	public Color HalfColor;
	public Color MinColor;

	[HideInInspector]
	public CharacterManager CharacterManager;

	public event Action OnEffortOver;
	public event Action OnEffortRefill;
	public event Action OnBoostButtonFree;

	private bool mIsEfforStart;
	private float mEffort;
	private bool mIs50Percentage = true;
	/// <summary>
	/// Maximum of the bar and the base of every percentage; set by SetInitialEffort and used as the
	/// upper clamp for tween targets.
	/// </summary>
	public float StartedEffort;
	/// <summary>
	/// Committed effort; it changes only in SetInitialEffort or when a tween finishes, so it stays
	/// the Lerp start point for a whole tween.
	/// </summary>
	public float CurrentEffort;
	/// <summary>
	/// Seconds since the last drain tick; reset to 0 whenever a tween is started, so any gain or
	/// loss also postpones the next drain by a full second.
	/// </summary>
	private float mCurrentRatio;
	private float mEffort10percentage;		// For Calculating the valeu of effort in the thrue of 10% of the StartedEffort
	private float mEffort50percentage;		// For Calculating the valeu of effort in thrue of 50% of the StartedEffort
	private float mEffort1percentage;
	private bool mIs1Percentage;
	private bool mIs10Percentage;
	private bool mIsFullPercentage;
	private bool mIsRefillActivatedFirstTime;

	public float EffortValuePerSecondForMode;
	public float EffortBoostValuePerSecondForMode;

	private int mPercentEffortValue;
	/// <summary>
	/// Tween progress used as the Lerp factor; it grows by 1.1 per second, so a tween completes in
	/// about 0.91 s, before the next one-second drain tick.
	/// </summary>
	private float mEffortSliderMotionValue = 0.0f;
	private bool mEffortSliderMotion = false;
	private float mEffortDirectionValue = 100.0f;
	/// <summary>
	/// Value shown on the slider during a tween; UpdateEffor also reads it to detect an empty bar.
	/// </summary>
	private float mSliderTransientValue = 0.0f;

	public void Initialize(CharacterManager charManager)
	{
		CharacterManager = charManager;
		// The drain stays off until PlayGame raises OnPlayerMovement; all three subscriptions are
		// removed again in OnDisable.
		PlayGame.OnPlayerMovement += this.EfforStart;
		CharacterManager.CardManager.OnDecreaseEffor += this.DecreaseEffor;
		CharacterManager.IngameManager.CurrentPickupSystem.OnEffortGain += this.PickupEffort;

		// Set the effort to the character energy
		SetInitialEffort(charManager.CharacterItem.Energy);
	}

	public void SetInitialEffort(float effortValue)
	{
		mEffort = effortValue;
		CurrentEffort = mEffort;
		StartedEffort = effortValue;
		// Unity's Slider clamps value to its range, so this assignment may be cut by the old
		// maxValue; the chained line below sets maxValue first and then writes value again.
		EffortSlider.value = CurrentEffort;
		CurrentEffortLabel.text = CurrentEffort.ToString();

		EffortSlider.gameObject.SetActive(true);

		// Needs to be placed after the character item effort value
		EffortSlider.value = EffortSlider.maxValue = effortValue;
		
		// Band thresholds come from the starting value: with 150 effort they are 1.5, 15 and 75.
		mEffort1percentage = CurrentEffort / 100.0f;
		mEffort10percentage = CurrentEffort / 10.0f;
		mEffort50percentage = CurrentEffort / 2.0f;
	}

	void Update()
	{
		UpdateEffor();

		if (mEffortSliderMotion) StartEffortSliderMotion();
	}

	public void StartEffortSliderMotion()
	{
		// Progress advances by elapsed time, so tween length does not depend on frame rate; Lerp
		// clamps the factor to 1, so overshooting lands exactly on the target.
		mEffortSliderMotionValue += Time.deltaTime * 1.1f;
		// The Lerp starts from the committed CurrentEffort, not from the shown value, so
		// retargeting mid-tween restarts the animation from the last committed value.
		mSliderTransientValue = Mathf.Lerp(CurrentEffort, mEffortDirectionValue, mEffortSliderMotionValue);

		EffortSlider.value = mSliderTransientValue;
		CurrentEffortLabel.text = ((int)mSliderTransientValue).ToString();

		// This clamp runs after the Lerp, so an out-of-range target can show for one frame before
		// it is pulled into 0..StartedEffort.
		if (mEffortDirectionValue < 0.0f) mEffortDirectionValue = 0.0f;
		else if (mEffortDirectionValue > StartedEffort) mEffortDirectionValue = StartedEffort;

		// Once progress reaches 1, the already clamped target becomes the committed value and
		// Update stops calling this method.
		if (mEffortSliderMotionValue >= 1.0f)
		{
			mEffortSliderMotion = false;
			CurrentEffort = mEffortDirectionValue;
			EffortSlider.value = CurrentEffort;
		}

		// Bands are judged by the shown value, so colors and alerts change as the slider passes a
		// threshold and are not updated outside a tween.
		RefreshColor(mSliderTransientValue);
	}

	private void EffortSliderPrerequisitesBeforeStart(float direction)
	{
		mEffortSliderMotion = true;
		mEffortSliderMotionValue = 0f;
		mCurrentRatio = 0;
		mEffortDirectionValue = direction;
	}

	void UpdateEffor()
	{
		// Nothing drains before the first movement event, after EfforStop, or during a special
		// pause; a running tween still finishes through Update.
		if (!mIsEfforStart || CharacterManager.SpecialPause) return;

		mCurrentRatio += Time.deltaTime;
		// Example: with EffortValuePerSecondForMode 2 and CurrentEffort 40, after one second a
		// tween to 38 starts and the timer resets; the boost rate is used instead while a boost is
		// active.
		if (mCurrentRatio >= 1.0f)
		{
			float decValue = (CharacterManager.PlayerMovement.IsBoostActive) ? EffortBoostValuePerSecondForMode : EffortValuePerSecondForMode;
			float newDirection = CurrentEffort - decValue;
			EffortSliderPrerequisitesBeforeStart(newDirection);

		}

		// Checked every frame, so OnEffortOver is raised again each frame while effort is at or
		// under 10 percent, the shown value is near zero and IsEffortOver is still false.
		if (CurrentEffort <= mEffort10percentage && mSliderTransientValue <= 0.5f && !CharacterManager.PlayerMovement.IsEffortOver)
			if (OnEffortOver != null) OnEffortOver();
	}

	#region CHANGING COLOR
	void ColorGreen()
	{
		foreach(var image in FillImages)
		{
			image.color = FullColor;
		}
	}

	void ColorBrown()
	{
		foreach(var image in FillImages)
		{
			image.color = HalfColor;
		}
	}

	void ColorRed()
	{
		foreach(var image in FillImages)
			image.color = MinColor;
	}
	#endregion

	#region ON ENTER EVENTS
	/// <summary>
	/// Each EnterBar method clears its own flag and sets the other two, so RefreshColor runs it
	/// once on entering that band, and again only after another band was entered; leaving the low
	/// state clears IsEffortOver and, outside TimeAttack, restores default speed.
	/// </summary>
	void EnterBar50()
	{
		mIs50Percentage = false;
		mIs10Percentage = true;
		mIs1Percentage = true;
		IngameUiManager.EffortButton.gameObject.SetActive(false);
		EffortIcon.Stop();
		EffortIcon.transform.eulerAngles = Vector3.zero;

		IngameUiManager.PanelRedAlert.Stop();
		if (CharacterManager.PlayerMovement.IsEffortOver)
		{
			CharacterManager.PlayerMovement.IsEffortOver = false;
			if (CharacterManager.IngameManager.CurrentGameType != GameType.TimeAttack) CharacterManager.SetPlayerSpeedDefault();
		}
	}

	void EnterBar10()
	{
		mIs50Percentage = true;
		mIs10Percentage = false;
		mIs1Percentage = true;
		// The refill button reappears only if the player has never refilled; OnButtonRefilled sets
		// mIsRefillActivatedFirstTime.
		if (!mIsRefillActivatedFirstTime) IngameUiManager.EffortButton.gameObject.SetActive(true);
		IngameUiManager.PanelRedAlert.Stop();
		EffortIcon.Stop();
		EffortIcon.transform.eulerAngles = Vector3.zero;
		if (CharacterManager.PlayerMovement.IsEffortOver)
		{
			CharacterManager.PlayerMovement.IsEffortOver = false;
			if (CharacterManager.IngameManager.CurrentGameType != GameType.TimeAttack) CharacterManager.SetPlayerSpeedDefault();
		}
	}

	void EnterBar1()
	{
		mIs50Percentage = true;
		mIs10Percentage = true;
		mIs1Percentage = false;
		// The icon animation and red alert started here are stopped when a higher band is entered
		// or on refill.
		EffortIcon.Play();
		IngameUiManager.PanelRedAlert.IsEffortAlert = true;
		IngameUiManager.PanelRedAlert.Play(0f);
		if (!mIsRefillActivatedFirstTime) IngameUiManager.EffortButton.gameObject.SetActive(true);
		if (CharacterManager.PlayerMovement.IsEffortOver)
		{
			CharacterManager.PlayerMovement.IsEffortOver = false;
			if (CharacterManager.IngameManager.CurrentGameType != GameType.TimeAttack)  CharacterManager.SetPlayerSpeedDefault();
		}
	}
	#endregion

	private void RefreshColor(float CurrentEffortOnMotion)
	{
		// mIs50Percentage starts true, so the first tween at or above half fires EnterBar50. With
		// StartedEffort 200, 100 and up is green, 20 to under 100 brown, and under 20 red.
		if (CurrentEffortOnMotion >= mEffort50percentage)
		{
			if (mIs50Percentage)
			{
				EnterBar50();
				ColorGreen();
				if (OnBoostButtonFree != null) OnBoostButtonFree();
			}
		}
		else if (CurrentEffortOnMotion < mEffort50percentage && CurrentEffortOnMotion >= mEffort10percentage)
		{
			if (mIs10Percentage)
			{
				EnterBar10();
				ColorBrown();
				if (OnBoostButtonFree != null) OnBoostButtonFree();
			}
		}
		else if (CurrentEffortOnMotion < mEffort10percentage && mIs1Percentage)
		{
			EnterBar1();
			ColorRed();
			if (OnBoostButtonFree != null) OnBoostButtonFree();
		}
	}

	public void DecreaseEffor(float decreaseVal)
	{
		// While a tween runs the loss stacks on its target: a tween toward 80 plus a decrease of
		// 15 retargets to 65.
		float newValue = (mEffortSliderMotion ? mEffortDirectionValue : CurrentEffort) - decreaseVal;
		EffortSliderPrerequisitesBeforeStart(newValue);
		// The cast truncates the shown amount, so 7.9 appears as -7.
		PlayDecreaseFeedback((int)decreaseVal);
	}

	/// <summary>
	/// While a tween is running, the increase stacks on its target rather than on the
	/// not-yet-updated CurrentEffort, as a decrease does.
	/// </summary>
	public void IncreaseEffor(float increaseVal)
	{
		float baseEffort;
		if (mEffortSliderMotion)
		{
			baseEffort = mEffortDirectionValue;
		}
		else
		{
			baseEffort = CurrentEffort;
		}
		float newValue = baseEffort + increaseVal;
		EffortSliderPrerequisitesBeforeStart(newValue);
		PlayIncreaseFeedback((int)increaseVal);
	}

	/// <summary>
	/// Converts a percentage of the starting effort to an amount: StartedEffort 200 and cardValue
	/// 25 give 50.
	/// </summary>
	public float LoseEarnEffort100(float cardValue)
	{
		return (StartedEffort * cardValue) / 100;
	}

	public void FullEffort()
	{
		EffortSliderPrerequisitesBeforeStart(StartedEffort);
	}

	public void OnButtonRefilled()
	{
		if (OnEffortRefill != null) OnEffortRefill();
		// The refill button is then no longer shown on later band entries, so a refill is offered
		// only until it is first used.
		mIsRefillActivatedFirstTime = true;
		this.FullEffort();
		IngameUiManager.PanelRedAlert.Stop();
	}

	int PercentEffortValue()
	{
		return (int)((100f * CurrentEffort) / StartedEffort);
	}

	public void PickupEffort(int earnedEffort)
	{
		// Values of 100 or more fill the bar; smaller values are added as a raw amount, not a
		// percentage, and the tween clamps the sum to StartedEffort.
		if (earnedEffort >= 100)
		{
			FullEffort();
		}
		else
		{
			IncreaseEffor(earnedEffort);
		}
	}

	private void EfforStart()
	{
		mIsEfforStart = true;
	}

	public void EfforStop()
	{
		mIsEfforStart = false;
	}

	private void OnDisable()
	{
		// The static event is always removed; the others are removed only when their owners exist,
		// since OnDisable can run before Initialize has set CharacterManager.
		PlayGame.OnPlayerMovement -= this.EfforStart;
		
		if (CharacterManager != null)
		{
			if (CharacterManager.CardManager != null)
			{
				CharacterManager.CardManager.OnDecreaseEffor -= this.DecreaseEffor;
			}
			if (CharacterManager.IngameManager != null && CharacterManager.IngameManager.CurrentPickupSystem != null)
			{
				CharacterManager.IngameManager.CurrentPickupSystem.OnEffortGain -= this.PickupEffort;
			}
		}
	}

	void PlayIncreaseFeedback(int val)
	{
		EffortFeedbackText.color = Color.green;
		EffortFeedbackText.text = "+" + val;
		EffortFeedbackText.GetComponent<Animation>().Play();
	}

	void PlayDecreaseFeedback(int val)
	{
		EffortFeedbackText.color = Color.red;
		EffortFeedbackText.text = "-" + val;
		EffortFeedbackText.GetComponent<Animation>().Play();
	}
}
