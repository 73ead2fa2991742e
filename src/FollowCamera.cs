/*
 * Moves a chase camera that circles a target transform at a fixed offset every frame, and hands
 * the camera to DOTween path animations during game events. Initialize records the offset from a
 * start position, subscribes to the game-start and player move-back events, and sets the first
 * vertical angle. LateUpdate then rebuilds the position from that offset, scaled by the sine and
 * cosine of two rotation values. Each event method turns a relative path into world points around
 * the target and mirrors its z by the camera's side of z = 0. It also sets IsCollision so
 * LateUpdate stops writing the position; completion callbacks clear the flag again.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class FollowCamera : FootballBehaviour
{
	private IngameManager mIngameManager;

	public IngameManager IngameManager {
		get { return mIngameManager; }
	}

	public Transform Target { get; set; }

	public float rotationValueXZ;
	public float rotationValueY;

	/// <summary>
	/// Angles passed to Mathf.Sin, so they are radians, cycled by ChangeCameraAngleY. The array
	/// must not be empty: even with zero entries the index wraps to 0 and reading CameraYAngles[0]
	/// throws.
	/// </summary>
	public float[] CameraYAngles;
	private int mCurrentCameraYAngleIndex;
    public bool FreeCamera {get; set;}
	
	public bool setDefault;
	/// <summary>
	/// Camera-minus-target at Initialize. LateUpdate scales these components each frame rather than
	/// measuring the distance again, so this value fixes the size of the orbit.
	/// </summary>
	private Vector3 Offset;
	public Vector3 InitialPosition;

	public Vector3[] EnemyCollisionPaths;
	public float EnemyCollisionDuration;

	public Vector3[] PlayerTrickPaths;
	public float PlayerTrickDuration;

	public Vector3[] AfterTrickPaths;
	public float AfterTrickDuration;

	public Vector3[] PlayerShotPaths;
	public float PlayerShotDuration;

	public Vector3[] CrossBallPaths;
	public float CrossBallDuration;

	public Vector3[] ShotAfterCrossBallPaths;
	public float ShotAfterCrossBallDuration;

	public Vector3[] HappyAfterShotPaths;
	public Vector3[] HappyAfterCrossBallPaths;
	public float HappyAfterCrossBallDuration;

	private System.Nullable<float> difPlayerPosition { get; set; }
	private System.Nullable<float> difPlayerLastPosition { get; set; }

	private float difPlayer { get; set; }

	private bool mIsMoveCameraYDirection { get; set; }
	/// <summary>
	/// Cached camera height above the target, recomputed only when mIsMoveCameraYDirection is set,
	/// not every frame.
	/// </summary>
	private float mTransientPositionY { get; set; }

	private float mNumber;
	private Vector3[] transientEnemyPath;
	private Vector3[] transientTrickPlayerPath;
	private Vector3[] transientAfterTrickPath;
	private Vector3[] transientCrossBall;
	private Vector3[] transientPlayerShotPath;
	private Vector3[] transientHappyAfterShot;

	private Tween mCrossBallTween;
	private Vector3[] transientShotAfterCrossBall;
	public float BackToBackSideSpeed = 5f;
	private float directionCrossBall;
	private Tween ShotAfterCross;

	private Vector3[] transientHappyAfterCrossBall;

	/// <summary>
	/// Multiplies Time.deltaTime in the Slerp. At 60 fps that is about 0.83, so the rotation nearly
	/// snaps to the look direction.
	/// </summary>
	private float RotateSpeed = 50f;
	private bool mRotationActive = true;
	private Vector3[] transientStartCamera;

	public float Radius { get; set; }
	
	public bool IsCollision { get; set; }
	public Vector3 CameraFirstPositionBeforeAnimation { get; set; }

	/// <summary>
	/// Order matters here. Target must be assigned before Offset is taken, and the closing
	/// ChangeCameraAngleY sets the flag so the first LateUpdate computes a height. With more than
	/// one angle, the first angle used is CameraYAngles[1], not [0].
	/// </summary>
	public void Initialize (IngameManager ingameManager)
	{
		DOTween.Init();
		IsCollision = false;
		this.mIngameManager = ingameManager;
		this.Target = this.IngameManager.CharacterManager.PlayerMovement.transform;
		this.InitialPosition = mIngameManager.CurrentGameMode.InitStartCameraPosition();
		transform.position = this.InitialPosition;
		Offset = transform.position - this.Target.position;		
		rotationValueXZ = 0;
		rotationValueY = 0;
		mCurrentCameraYAngleIndex = 0;
		mIsMoveCameraYDirection = false;
		// Measures only the x distance to the target, not the full planar distance.
		Radius = Mathf.Abs(this.transform.position.x - this.Target.position.x);
		IngameManager.OnStartGame += StartCameraPosition;
		mIngameManager.CharacterManager.PlayerMovement.OnMoveBack += RePositionCameraWithPlayerBackPosition;
		ChangeCameraAngleY();
	}

	private void StartCameraPosition(){
	    StartCameraMovementWhenStartGame();
	}

	public void OnDestroy ()
	{
		// The guard covers teardown, when the manager chain may already be gone before this camera
		// is destroyed.
		if (mIngameManager != null && mIngameManager.CharacterManager != null && mIngameManager.CharacterManager.PlayerMovement != null)
		{
			mIngameManager.CharacterManager.PlayerMovement.OnMoveBack -= RePositionCameraWithPlayerBackPosition;
		}
		IngameManager.OnStartGame -= StartCameraPosition;
	}
	
	private void LateUpdate ()
	{
		if (mIsMoveCameraYDirection)
		{
			// Height is Offset.y * (sin(angle) + 1), so it ranges from 0 to 2 * Offset.y. For
			// example, angle 0 gives Offset.y and angle π/2 gives twice Offset.y.
			float sinValue = Mathf.Sin(rotationValueY);
			sinValue += 1;
			mTransientPositionY = Offset.y * sinValue;
			mIsMoveCameraYDirection = false;
		}

		// The camera moves on an ellipse with semi-axes Offset.x and Offset.z. With Offset (-5, 2,
		// 3) and rotationValueXZ 0, the camera sits at x - 5 and exactly on the target's z,
		// whatever Offset.z is.
		float cosValue = Mathf.Cos(rotationValueXZ);
		float transientX = Offset.x * cosValue;
		float sinTemp = Mathf.Sin(rotationValueXZ);
		float transientZ = sinTemp * Offset.z;

		// While IsCollision is set, only the position write is skipped. The look-at rotation still
		// runs unless mRotationActive is false.
		if (!FreeCamera) {
			if (!IsCollision)
			{
				transform.position = new Vector3 (transientX + Target.position.x, mTransientPositionY + Target.position.y, transientZ + Target.position.z);
			}

			
			if (mRotationActive)
			{
	         	// Adding (1, 1, 0) aims the camera at a point one unit past the target in x and y,
	         	// not at the target itself.
	         	Vector3 relativePos = Target.position - transform.position + new Vector3(1, 1, 0);
				Quaternion rotation = Quaternion.LookRotation(relativePos);
				// Slerp clamps its factor to 1, so at low frame rates the rotation jumps straight
				// to the look direction.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * RotateSpeed);
			}
		}

		// Eases rotationValueXZ back toward 0 at BackToBackSideSpeed radians per second. Once it
		// is within 0.1, it is zeroed and the flag is cleared.
		if (setDefault)
		{
			if (Mathf.Abs(rotationValueXZ) < 0.1f)
			{
				setDefault = false;
				rotationValueXZ = 0;
			}
			
			rotationValueXZ = Mathf.MoveTowards(rotationValueXZ, 0, Time.deltaTime * BackToBackSideSpeed);
		}
	}
	
	/// <summary>
	/// The index wraps around. With three angles it goes 0, 1, 2, 0, and the flag makes LateUpdate
	/// recompute the height once.
	/// </summary>
	public void ChangeCameraAngleY()
	{
		mCurrentCameraYAngleIndex++;
		if (mCurrentCameraYAngleIndex >= CameraYAngles.Length)
		{
			mCurrentCameraYAngleIndex = 0;
		}

		rotationValueY = CameraYAngles[mCurrentCameraYAngleIndex];
		mIsMoveCameraYDirection = true;
	}


	/// <summary>
	/// Saves the pre-animation position that the trick paths later return to. The tween runs 0.1 s
	/// shorter than the duration reported to the caller.
	/// </summary>
	public void StartCameraMovementToCollisionEnemyPlayer (out float duration)
	{
		Debug.Log ("StartCameraMovementToCollisionEnemyPlayer");
		duration = EnemyCollisionDuration;
		CameraFirstPositionBeforeAnimation = transform.position;

		// The check here is strict, so at z exactly 0 this picks -1, while the other path methods
		// pick +1.
		float direction = -1;
		if (transform.position.z < 0)
		{
			direction = 1;
		}

		transientEnemyPath = new Vector3[EnemyCollisionPaths.Length];
		for (int i = 0; i < EnemyCollisionPaths.Length; i++)
		{
			// Each point is the configured offset plus the target, with z mirrored. For path point
			// (1, 2, 3) and target (10, 0, 0), a camera at z = -2 gives (11, 2, 3) and one at z =
			// 2 gives (11, 2, -3).
			transientEnemyPath [i] = new Vector3 (EnemyCollisionPaths [i].x + Target.position.x, EnemyCollisionPaths [i].y + Target.position.y, EnemyCollisionPaths [i].z * direction + Target.position.z);
		}
		
		// CatmullRom curves smoothly through every point at a resolution of 10. SetOptions(false)
		// leaves the path open, so it does not loop back to its start.
		transform.DOPath(transientEnemyPath, EnemyCollisionDuration - 0.1f, PathType.CatmullRom, PathMode.Full3D, 10)
			.SetOptions(false, AxisConstraint.None, AxisConstraint.None)
			.SetEase(Ease.Linear);

		difPlayerPosition = null;
		// There is no completion callback, so IsCollision stays true until a later method such as
		// GoBackFirstPositionTrickPlayer or ResetCamera clears it.
		IsCollision = true;
	}

	private void GoBackFirstPositionFromEnemyWithCollision (float direction)
	{
		Debug.Log ("GoBackFirstPositionFromEnemyWithCollision");
		transform.position = CameraFirstPositionBeforeAnimation;
		for (int i = 0; i < EnemyCollisionPaths.Length; i++)
		{
			EnemyCollisionPaths [i] = new Vector3 (EnemyCollisionPaths [i].x - Target.position.x, EnemyCollisionPaths [i].y - Target.position.y, EnemyCollisionPaths [i].z * direction - Target.position.z);
		}
	}

	/// <summary>
	/// The last path point is replaced with CameraFirstPositionBeforeAnimation, so the tween ends
	/// where the collision animation began. That field keeps its default until
	/// StartCameraMovementToCollisionEnemyPlayer has run.
	/// </summary>
	public void StartCameraMovementToTrickPlayer ()
	{
		Debug.Log ("StartCameraMovementToTrickPlayer");
		float direction = -1;
		if (transform.position.z <= 0)
		{
			direction = 1;
		}

		transientTrickPlayerPath = new Vector3[PlayerTrickPaths.Length];
		for (int i = 0; i < PlayerTrickPaths.Length; i++)
		{
			transientTrickPlayerPath [i] = new Vector3 (PlayerTrickPaths [i].x + Target.position.x, PlayerTrickPaths [i].y + Target.position.y, PlayerTrickPaths [i].z * direction + Target.position.z);
			if (i+1 == PlayerTrickPaths.Length){
				transientTrickPlayerPath [i] = CameraFirstPositionBeforeAnimation;
			}
		}

		IsCollision = true;
		Tween tweenFinal = transform.DOPath (transientTrickPlayerPath, PlayerTrickDuration, PathType.CatmullRom, PathMode.Full3D, 10)
			.SetOptions(false, AxisConstraint.None, AxisConstraint.None)
			.SetEase(Ease.Linear);
		tweenFinal.OnComplete (() => {
			GoBackFirstPositionTrickPlayer ();
		});

	}

	private void GoBackFirstPositionTrickPlayer ()
	{
		Debug.Log ("GoBackFirstPositionTrickPlayer");
		// Clearing the flag lets LateUpdate take back the position and follow the target again.
		IsCollision = false;
	}

	/// <summary>
	/// Handler for the player's OnMoveBack event. It shifts the camera and the saved return point
	/// by -backMetre in x, so the path's final point matches the player's new spot. With backMetre
	/// 2, a saved point of (5, 1, 0) becomes (3, 1, 0).
	/// </summary>
	private void RePositionCameraWithPlayerBackPosition (float backMetre)
	{
		Debug.Log ("RePositionCameraWithPlayerBackPosition");
		this.transform.position -= new Vector3 (backMetre, 0, 0);
		CameraFirstPositionBeforeAnimation = new Vector3 (this.CameraFirstPositionBeforeAnimation.x - backMetre,this.CameraFirstPositionBeforeAnimation.y,this.CameraFirstPositionBeforeAnimation.z);
		float direction = -1;
		if (transform.position.z <= 0)
		{
			direction = 1;
		}
		
		transientAfterTrickPath = new Vector3[AfterTrickPaths.Length];
		for (int i = 0; i < AfterTrickPaths.Length; i++)
		{
			transientAfterTrickPath [i] = new Vector3 (AfterTrickPaths [i].x + Target.position.x, AfterTrickPaths [i].y + Target.position.y, AfterTrickPaths [i].z * direction + Target.position.z);
			if (i+1 == AfterTrickPaths.Length){
				transientAfterTrickPath [i] = CameraFirstPositionBeforeAnimation;
			}
		}
		
		IsCollision = true;

		Tween tweenFinal = transform.DOPath (transientAfterTrickPath, AfterTrickDuration, PathType.CatmullRom, PathMode.Full3D, 10)
			.SetOptions(false, AxisConstraint.None, AxisConstraint.None)
			.SetEase(Ease.Linear);
		tweenFinal.OnComplete (() => {
			GoBackFirstPositionTrickPlayer ();
		});
		
	}

	public void StartCameraMovementCrossBall(){
		float direction = -1;
		if (transform.position.z <= 0)
		{
			direction = 1;
		}
		
		transientCrossBall = new Vector3[CrossBallPaths.Length];
		for (int i = 0; i < CrossBallPaths.Length; i++)
		{
			transientCrossBall [i] = new Vector3 (CrossBallPaths [i].x + Target.position.x, CrossBallPaths [i].y + Target.position.y, CrossBallPaths [i].z * direction + Target.position.z);
		}
		
		IsCollision = true;
		Tween tweenFinal = transform.DOPath (transientCrossBall, CrossBallDuration, PathType.CatmullRom, PathMode.Full3D, 10)
			.SetOptions(false, AxisConstraint.None, AxisConstraint.None)
			.SetEase(Ease.Linear);
		// The handle is kept so StopTweenCrossBall can halt this open-ended tween; it has no
		// completion callback.
		this.mCrossBallTween = tweenFinal;
	}
	
	public void StartCameraMovementToPlayerShot ()
	{
		Debug.Log ("StartCameraMovementToPlayerShot : " + transform.position.x);
		float direction = -1;
		if (transform.position.z <= 0)
		{
			direction = 1;
		}
		
		transientPlayerShotPath = new Vector3[PlayerShotPaths.Length];
		for (int i = 0; i < PlayerShotPaths.Length; i++)
		{
			transientPlayerShotPath [i] = new Vector3 (PlayerShotPaths [i].x + Target.position.x, PlayerShotPaths [i].y + Target.position.y, PlayerShotPaths [i].z * direction + Target.position.z);
		}

		IsCollision = true;
		transform.DOPath (transientPlayerShotPath, PlayerShotDuration, PathType.CatmullRom, PathMode.Full3D, 10)
			.SetOptions(false, AxisConstraint.None, AxisConstraint.None)
			.SetEase(Ease.Linear);
	}


	/// <summary>
	/// Snaps to the first path point before tweening, so the animation starts there and not from
	/// the camera's current spot. ResetCamera on completion hands control back to the follow logic.
	/// </summary>
	public void StartCameraMovementHappyAfterShot (float duration)
	{
		this.IngameManager.IngameUIManager.FlashBack.StartFadeOut(3.5f);
		Debug.Log ("StartCameraMovementHappyAfterShot");
		float direction = -1;
		if (transform.position.z <= 0)
		{
			direction = 1;
		}
		
		transientHappyAfterShot = new Vector3[HappyAfterShotPaths.Length];
		for (int i = 0; i < HappyAfterShotPaths.Length; i++)
		{
			transientHappyAfterShot [i] = new Vector3 (HappyAfterShotPaths [i].x + Target.position.x, HappyAfterShotPaths [i].y + Target.position.y, HappyAfterShotPaths [i].z * direction + Target.position.z);
		}
		
		transform.position = transientHappyAfterShot [0];
		IsCollision = true;
		Tween tweenFinal = transform.DOPath (transientHappyAfterShot, duration, PathType.CatmullRom,  PathMode.Full3D, 10).SetOptions(false, AxisConstraint.None, AxisConstraint.None)
										.SetEase(Ease.Linear);
		tweenFinal.OnComplete (ResetCamera);
	}
	
	public void StopTweenCrossBall ()
	{
        // Kill(false) stops the tween in place without jumping to its end.
        // StartCameraMovementCrossBall must have run first, or the field is null.
        mCrossBallTween.Kill(false);
	}

	/// <summary>
	/// Switches Target to the forward player and picks a z side from the move. If old z is 2 and
	/// new z is -1, the offset is 3. The camera then goes from its own position minus 3 in z to the
	/// new target plus (0, 2, 3), and ForvetPlayerShot gets -1.
	/// </summary>
	public void FocusForverPlayerWithFastTween ()
	{
        Debug.Log("FocusForverPlayerWithFastTween");
        var oldTargetZ = Target.position.z;
        Target = this.IngameManager.CharacterManager.PlayerMovement.ForverPlayer.transform;
        var newTargetZ = Target.position.z;
				float forverShotPosition = -3f;
        if (oldTargetZ > newTargetZ)
        {
       			forverShotPosition = 3f;
				}

		Vector3 position1 = transform.position + new Vector3(0, 0, -forverShotPosition);
        Vector3 position2 = Target.position + new Vector3 (0, 2f, forverShotPosition);


		Vector3[] paths = new Vector3[]
		{
			position1, position2
		};
		
		Tween tweenFinal = transform.DOPath(paths, 0.5f, PathType.CatmullRom, PathMode.Full3D, 10).SetOptions(false, AxisConstraint.None, AxisConstraint.None)
										.SetEase(Ease.OutFlash);
		
		tweenFinal.OnComplete(() =>
		{
			ForvetPlayerShot(-forverShotPosition/3f);
		});
	}

	/// <summary>
	/// This path is relative to the camera's current position, not the target. The stored direction
	/// is reused by HappyForvetPlayerAfterCrossBall, and the tween handle by
	/// StopForverShotAfterCrossBall.
	/// </summary>
	private void ForvetPlayerShot (float direction)
	{
		this.directionCrossBall = direction;
		
		this.transientShotAfterCrossBall = new Vector3[ShotAfterCrossBallPaths.Length];
		for (int i = 0; i < ShotAfterCrossBallPaths.Length; i++)
		{
			this.transientShotAfterCrossBall [i] = new Vector3 (ShotAfterCrossBallPaths [i].x + transform.position.x, ShotAfterCrossBallPaths [i].y + transform.position.y, ShotAfterCrossBallPaths [i].z * direction + transform.position.z);
		}
		
		IsCollision = true;
        this.ShotAfterCross = transform.DOPath (this.transientShotAfterCrossBall, ShotAfterCrossBallDuration, PathType.CatmullRom, PathMode.Full3D, 10)
			.SetOptions(false, AxisConstraint.None, AxisConstraint.None)
			.SetEase(Ease.Linear);
	}
	
	public void StopForverShotAfterCrossBall (){
		this.ShotAfterCross.Kill (false);
	}

	public void HappyForvetPlayerAfterCrossBall (float durationCrossBall)
	{

		// Relies on directionCrossBall being set earlier by ForvetPlayerShot, and builds the path
		// around wherever the camera now is.
		this.transientHappyAfterCrossBall = new Vector3[HappyAfterCrossBallPaths.Length];
		for (int i = 0; i < HappyAfterCrossBallPaths.Length; i++)
		{
			this.transientHappyAfterCrossBall [i] = new Vector3 (HappyAfterCrossBallPaths [i].x + transform.position.x, HappyAfterCrossBallPaths [i].y + transform.position.y, HappyAfterCrossBallPaths [i].z * directionCrossBall + transform.position.z);
		}
		
		IsCollision = true;

		Tween tweenFinal = transform.DOPath (this.transientHappyAfterCrossBall, durationCrossBall, PathType.CatmullRom, PathMode.Full3D, 10)
			.SetOptions(false, AxisConstraint.None, AxisConstraint.None)
			.SetEase(Ease.Linear);
		tweenFinal.OnComplete (() => {
			ResetCamera ();
		});
		
	}

	private void ResetCamera ()
	{
        // Restores the player movement transform as Target, undoing the switch made in
        // FocusForverPlayerWithFastTween, and resumes following.
        Target = this.IngameManager.CharacterManager.PlayerMovement.gameObject.transform;
		IsCollision = false;
	}

	/// <summary>
	/// Starts a chain of three fixed one-second shots, each opening with a fade-in and moving along
	/// a straight segment. Rotation is turned off so the hand-set euler angles hold until
	/// UnLockCamera runs.
	/// </summary>
	public void StartCameraMovementWhenStartGame ()
	{
		IsCollision = true;
        mRotationActive = false;
		mIngameManager.IngameUIManager.FlashBack.StartGameFadeIn();
		transform.position = new Vector3 (1, 1.3f, 1.1f);
		transform.eulerAngles = new Vector3(19, 220, 0);
		Vector3[] paths = new Vector3[]
		{
			new Vector3 (1, 1.3f, 1.1f),
			new Vector3 (1, 1.9f, 1.1f)
		};
		
		Tween tweenFinal = transform.DOPath (paths, 1, PathType.Linear, PathMode.Full3D, 10).SetOptions(false, AxisConstraint.None, AxisConstraint.None)
										.SetEase(Ease.Linear);
		
		tweenFinal.OnComplete (() => {
			SecondFlashAfterStartGame ();
		});	
	}

	private void SecondFlashAfterStartGame ()
	{
        mIngameManager.IngameUIManager.FlashBack.StartGameFadeIn();
		transform.position = new Vector3 (1, 2.25f, -0.7f);
		transform.eulerAngles = new Vector3(30, 324, 0);
		Vector3[] paths = new Vector3[]
		{
			new Vector3 (1, 2.25f, -0.7f),
			new Vector3 (0.4f, 2.25f, -0.7f)
		};
		
		Tween tweenFinal = transform.DOPath (paths, 1, PathType.Linear, PathMode.Full3D, 10).SetOptions(false, AxisConstraint.None, AxisConstraint.None)
										.SetEase(Ease.Linear);
		
		tweenFinal.OnComplete (() => {
			ThirdFlashAfterStartGame ();
		});	
	}

	private void ThirdFlashAfterStartGame ()
	{
		mIngameManager.IngameUIManager.FlashBack.StartGameFadeIn();
		transform.position = new Vector3 (-1.5f, 0.7f, 0);
		transform.eulerAngles = new Vector3(0, 90, 0);
		Vector3[] paths = new Vector3[]
		{
			new Vector3 (-1.5f, 0.7f, 0),
			new Vector3 (-1.5f, 1.4f, 0)
		};
		
		Tween tweenFinal = transform.DOPath (paths, 1, PathType.Linear, PathMode.Full3D, 10).SetOptions(false, AxisConstraint.None, AxisConstraint.None)
										.SetEase(Ease.Linear);
		
		tweenFinal.OnComplete (() => {
			UnLockCamera ();
			this.IngameManager.WebConnection.SoundManager.PlayMenuSounds (MenuSoundTypes.OYUNA_BASLA); 
		});	
	}

	/// <summary>
	/// Ends the intro by giving position and rotation back to LateUpdate and fading the overlay out
	/// over 1.5 s.
	/// </summary>
	private void UnLockCamera ()
	{
		IsCollision = false;
		mRotationActive = true;
		mIngameManager.IngameUIManager.FlashBack.StartFadeOut(1.5f);
	}
}
