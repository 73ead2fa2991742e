/*
 * Drives the player's side of a run. Show calls Initialize with a CharacterManager, which
 * subscribes to game, effort and input-settings events, builds the animation-to-state map and the
 * target table, and creates the PlayerStateMachine that FixedUpdate runs every physics step
 * together with the current game mode. Unity collision callbacks route enemy, pickup, training-cup
 * and tutorial contacts by tag. An enemy hit pauses the run, slows the animator, moves the camera
 * and opens the card panel. Card outcomes then come back through the trick, shot and cross
 * methods, which choose animations, move the hit enemy and resume running through
 * AfterTrickAnimation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Enemy;
using TMPro;

namespace Player
{
    public class PlayerMovement : FootballBehaviour
    {
        public event Action<PickupProperties> OnPickup;
        public event Action<float> OnMoveBack;
        public event Action OnMovementPlayer;
        public event Action OnCollisionEnemy;

        public const string mHappyAnimationName = "Happy"; 
        public const string mUnhappyAnimationName = "Unhappy"; 

        public ForverPlayer ForverPlayer;
        public Animator PlayerAnimator;
        public Camera ShotCamera;

        [HideInInspector]
        public CharacterManager CharacterManager;

        /// <summary>
        /// Maps animator trigger names to player states. StartAnimationState treats any name
        /// missing from this map as a cross-ball animation.
        /// </summary>
        Dictionary<string, PlayerState> animationPlayerState = new Dictionary<string, PlayerState>();

        /// <summary>
        /// Holds the effort change that ReadyEffortOnCards stores and SetEffortOnCards applies
        /// later.
        /// </summary>
        private int mReadyEffortValue;
        private bool mIsGoalForEffort;

        public GraphicSelection GraphicSelection { get; set; }
        /// <summary>
        /// Trigger name that replaces the requested trick when a trick fails; it is also a key in
        /// animationPlayerState, so it maps to PlayerState.Tokez.
        /// </summary>
        string mFailAnimationForPlayer = "Tokez";

        #region value

        public int CollisionEnemyCount;
        public bool StartGame;
        public int Id;

        float mSpeed;
        float transientSpeed;
        public float currentSpeed;
        public bool IsBoostActive = false;
        
        public float jumpSpeed = 8f;
        public float gravity = 20f;

        public float EffortSpeed = 2f;
        public float CharacterBoostSpeed = 2f;
        public float PressScreenSpeed = 0f;

        #endregion value

        public float DirectionZ;
        public float DirectionX = 1;

        public MoveDirections MoveDirection;
        public Vector2 ShotThreshold;

        string mCollisionEnemy = "Enemy";
        string mCollisionPickup = "Pickup";

        string mCollisionKoniEntry = "KoniEntry";
        string mCollisionKoniExit = "KoniExit";

        string mCollisionTrainingCup = "TrainingCup";

        string mCollisionMarkedGoal = "MarkedGoal";

        CharacterController controller;
        /// <summary>
        /// Holds the running speed-up coroutine so that SpeedUp can stop it before starting
        /// another.
        /// </summary>
        System.Collections.IEnumerator currentCoroutine;

        GameType mGameType;

        public bool IsRunning { get; set; }
        public bool IsEffortOver { get; set; }

        #region privateValue
        public Transform EnemySpawnTransform;

        public Transform[] Targets;
        /// <summary>
        /// Runs parallel to Targets: entry i is the z of Targets[i], filled by GetPositionZNewArray
        /// during Initialize.
        /// </summary>
        public float[] EnemyTargetPositions;

        int targetIndex;
        bool isShooting = false;

        #endregion privateValue

        #region methods


        /// <summary>
        /// Applies the value stored by ReadyEffortOnCards: a goal raises effort and anything else
        /// lowers it. For example, ReadyEffortOnCards(false, 5) followed by this call runs
        /// DecreaseEffor(5).
        /// </summary>
        public void SetEffortOnCards()
        {
            if (mIsGoalForEffort)
            {
                CharacterManager.EfforController.IncreaseEffor(mReadyEffortValue);
            }
            else
            {
                CharacterManager.EfforController.DecreaseEffor(mReadyEffortValue);
            }
        }

        /// <summary>
        /// Only stores the outcome; nothing changes on the effort controller until SetEffortOnCards
        /// runs.
        /// </summary>
        public void ReadyEffortOnCards(bool isGoal, int value)
        {
            mReadyEffortValue = value;
            mIsGoalForEffort = isGoal;
        }

        /// <summary>
        /// Any value of zero or below falls back to the character item's base speed, so setting 0
        /// or -2 gives CharacterItem.Speed.
        /// </summary>
        public float Speed { get { return mSpeed; } set { if (value <= 0) { value = CharacterManager.CharacterItem.Speed; } mSpeed = value; } }
        public CharacterController CharacterController { get { return controller; } }

        public InputTypes InputTypes { get; set; }

        public bool IsShooting
        {
            get
            {
                return isShooting;
            }
            set
            {
                isShooting = value;
            }
        }

        PlayerStateMachine mPlayerStateMachine;

        public PlayerStateMachine PlayerStateMachine { get { return mPlayerStateMachine; } }

        public float CurrentAnimationLength { get; set; }

        public ShotSystem ShotSystem;
        PlayerDirection mPlayerDirection;
        public GameObject PlayerBall;
        public float BorderLimit { get; set; }
        public int PlayerEnemyDifferentPos { get; set; }

        public bool RotationAllow { get; set; }
        #endregion methods

        /// <summary>
        /// Subscribes to several events; Show calls this each time the player is shown, so each
        /// handler is removed first to keep one subscription.
        /// </summary>
        public void Initialize(CharacterManager characterManager)
        {
            // Resets the run flags here rather than in Start, because Show calls Initialize again
            // each time the player reappears.
            RotationAllow = true;
            PlayerEnemyDifferentPos = 3;
            IsRunning = true;
            IsEffortOver = false;
            CharacterManager = characterManager;

            mGameType = CharacterManager.IngameManager.WebConnection.GameType;

            PlayGame.OnPlayerMovement -= PlayerStart;
            PlayGame.OnPlayerMovement += PlayerStart;
            CharacterManager.EfforController.OnEffortOver -= EffortOver;
            CharacterManager.EfforController.OnEffortOver += EffortOver;
            // Targets must be assigned before this point, because the z table is built from it.
            GetPositionZNewArray();
            AddAnimationNamesForDictionary();

            ShotSystem.Initialize(CharacterManager.IngameManager, this);

            GraphicSelection = GetComponent<GraphicSelection>();
            GraphicSelection.Initialize(this);

            ForverPlayer.Initialize(this);

            // A new state machine is created on every Initialize, so any earlier state is dropped.
            mPlayerStateMachine = new PlayerStateMachine(this);

            CharacterManager.IngameManager.IngameUIManager.PanelSettings.OnChangeInput -= ChangeInput;
            CharacterManager.IngameManager.IngameUIManager.PanelSettings.OnChangeInput += ChangeInput;
        }

        private void EffortOver()
        {
            IsEffortOver = true;
            // Once effort runs out, the player switches to the manager's speed tied to animation
            // speed 2 and IsEffortOver stays true until the next Initialize.
            CharacterManager.SetPlayerSpeedWithAnimationSpeed(2);
        }

        /// <summary>
        /// Maps animator trigger names to player states; the map is cleared first, so Initialize can
        /// run again when the player is shown again.
        /// </summary>
        private void AddAnimationNamesForDictionary()
        {
            animationPlayerState.Clear();
            animationPlayerState.Add("Tazi", PlayerState.Tazi);
            animationPlayerState.Add("RainBow", PlayerState.RainBow);
            animationPlayerState.Add("BacakArasi", PlayerState.BacakArasi);
            animationPlayerState.Add("Tokez", PlayerState.Tokez);
            animationPlayerState.Add("TopYurume", PlayerState.TopYurume);
            animationPlayerState.Add("Tricked", PlayerState.Tricked);
            animationPlayerState.Add("GeriSut", PlayerState.GeriSut);
            animationPlayerState.Add("KaldirKafa", PlayerState.KaldirKafa);
            animationPlayerState.Add("RainBowSut", PlayerState.RainBowSut);
            animationPlayerState.Add("SimsekSut", PlayerState.SimsekSut);
            animationPlayerState.Add("Orta", PlayerState.Orta);
            animationPlayerState.Add(mHappyAnimationName, PlayerState.Happy);
            animationPlayerState.Add(mUnhappyAnimationName, PlayerState.Unhappy);
        }

        void PlayerStart()
        {
            if (OnMovementPlayer != null)
                OnMovementPlayer();

            StartGame = true;
        }

        void Start()
        {
            // Cached once here; the CharacterController property returns this reference.
            controller = GetComponent<CharacterController>();

            // Defaults to the accelerometer when no preference is saved.
            int inputType = PlayerPrefs.GetInt("InputType", (int)InputTypes.Accelerometer);
            InputTypes = (InputTypes)inputType;
        }

        void FixedUpdate()
        {
            // The state machine exists only after Initialize, so physics steps that run before it
            // skip execution.
            if (mPlayerStateMachine != null)
            {
                mPlayerStateMachine.Execute();
            }

            // The clamp and the game-mode step stop once the mission is completed, but the state
            // machine above keeps executing.
            if (!CharacterManager.IngameManager.MissionCompleted)
            {
                // Keeps the player's z within plus or minus BorderLimit each physics step; with
                // the default border of 45 a z of 50 becomes 45.
                float clampedZ = Mathf.Clamp(transform.position.z, -BorderLimit, BorderLimit);
                transform.position = new Vector3(transform.position.x, transform.position.y, clampedZ);

                CharacterManager.IngameManager.CurrentGameMode.PlayerMovement_Execute();
            }
        }

        /// <summary>
        /// Slows the animator to about zero over 50 frames. Each frame subtracts one fiftieth of
        /// the starting speed, so a speed of 1 drops by 0.02 per frame. CollideWithEnemy can cut
        /// this short by setting mSlowlyAnimationAfterCollisionIsFinish; the loop clears that flag
        /// when it sees it, so the next collision starts fresh.
        /// </summary>
        private System.Collections.IEnumerator SlowlyAnimatonAfterCollision()
        {
            float frameCount = 50f;
            float speedStep = PlayerAnimator.speed / frameCount;
            for (int i = 0; i < frameCount; i++)
            {
                if (mSlowlyAnimationAfterCollisionIsFinish)
                {
                    mSlowlyAnimationAfterCollisionIsFinish = false;
                    break;
                }

                yield return new WaitForEndOfFrame();
                // Skips the step once speed is no longer positive, so further frames stop lowering
                // it.
                if (PlayerAnimator.speed > 0)
                {
                    PlayerAnimator.speed -= speedStep;
                }
            }

        }

        public void CollisionEnemy(EnemyMovement enemy)
        {
            // OnControllerColliderHit fires on every frame of contact. Storing the enemy in
            // HittedEnemy makes repeat hits from that same enemy do nothing until another enemy is
            // hit.
            if (CharacterManager.IngameManager.EnemySpawn.HittedEnemy != enemy)
            {
                CharacterManager.IngameManager.WebConnection.SoundManager.PlayPlayerInteractionSound(PlayerInteractions.OYUNCU_CARPISMA, false);
                // SpecialPause, the disabled boost button and the stopped effects remain in place
                // until AfterTrickAnimation restores them.
                CharacterManager.SpecialPause = true;
                CharacterManager.IngameManager.IngameUIManager.ButtonBoost.SetButtonActivationTo(false);
                CharacterManager.IngameManager.EffectManager.StopBallEffect();
                CharacterManager.IngameManager.IngameUIManager.BoostEffect.Close();
                this.StartCoroutine(SlowlyAnimatonAfterCollision());
                CharacterManager.IngameManager.EnemySpawn.HittedEnemy = enemy;
                CharacterManager.IngameManager.EnemySpawn.HittedEnemy.SetAnimatonAfterCollisionWithPlayer();
                CharacterManager.IngameManager.EnemySpawn.HittedEnemy.isHitted = true;
                CharacterManager.IngameManager.EnemySpawn.HittedEnemy.Running = false;

                IsRunning = false;

                // Counts once per distinct hit, because the guard above filters out repeat
                // contacts.
                CollisionEnemyCount++;

                if (OnCollisionEnemy != null)
                {
                    OnCollisionEnemy();
                }

                if (CharacterManager.IngameManager.CurrentGameType == GameType.RunMission)
                {
                    // In a run mission with no dribbles left, a hit ends the mission at once and
                    // plays the unhappy trigger; otherwise the collision goes on to the card
                    // panel.
                    if (CharacterManager.IngameManager.CurrentRunMission.DribblePast == 0)
                    {
                        CharacterManager.IngameManager.MissionCompleted = true;
                        CharacterManager.FinishGame.RunToGoalHeader.text = Localization.Localize("ID_HitToRival");
                        CharacterManager.IngameManager.PlayGame.FinishGame();
                        CharacterManager.PlayerMovement.StartTriggerAnimationWitoutState(mUnhappyAnimationName);
                    }
                    else
                    {
                        StartCoroutine(CollideWithEnemy());
                    }
                }
                else
                {
                    StartCoroutine(CollideWithEnemy());
                }
            }
        }

        /// <summary>
        /// Dispatches on the other object's tag. Enemy contacts go to CollisionEnemy. Pickups and
        /// training cups only count when they carry PickupProperties with CanTrigger set.
        /// </summary>
        void OnControllerColliderHit(ControllerColliderHit hit)
        {
            if (hit.gameObject.tag.Equals(mCollisionEnemy))
            {
                CollisionEnemy(hit.gameObject.GetComponent<EnemyMovement>());
            }
            else if (hit.gameObject.tag.Equals(mCollisionPickup))
            {
                PickupProperties pickupProperties = hit.gameObject.GetComponent<PickupProperties>();

                if (pickupProperties != null && pickupProperties.CanTrigger)
                {
                    CharacterManager.IngameManager.WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.KUPA_AL);
                    // Scoring and the OnPickup event happen here; what becomes of the pickup
                    // object is left to the subscribers.
                    CharacterManager.IncreaseTrophyCount();
                    
                    if (OnPickup != null)
                    {
                        OnPickup(pickupProperties);
                    }
                }
            }
            else if(hit.gameObject.tag.Equals(mCollisionTrainingCup))
            {
                PickupProperties pickupProperties = hit.gameObject.GetComponent<PickupProperties>();
                if(pickupProperties != null && pickupProperties.CanTrigger)
                {
                    CharacterManager.IngameManager.IngameUIManager.PanelTutorial.CollisionCup = true;
                    pickupProperties.Activate();
                    // A training cup activates itself, marks the tutorial's cup flag and grants 20
                    // effort through the effort controller.
                    CharacterManager.EfforController.PickupEffort(20);
                }
            }
        }

        /// <summary>
        /// Moves the camera toward the collision and freezes enemy spawning and movement. It then
        /// waits for the duration the camera call reports, ends the animator slowdown, restores the
        /// hit enemy's animation speed and shows enemy cards.
        /// </summary>
        System.Collections.IEnumerator CollideWithEnemy()
        {
            float duration;

            // The camera method reports through out how long its move takes, and the wait below
            // uses that value.
            CharacterManager.IngameManager.FollowCamera.StartCameraMovementToCollisionEnemyPlayer(out duration);

            CharacterManager.IngameManager.EnemySpawn.StopSubstitution = true;
            CharacterManager.IngameManager.EnemySpawn.CurrentEnemySpawn.StopAllEnemies();

            yield return new WaitForSeconds(duration);

            SetDefaultRotation();

            // Ends SlowlyAnimatonAfterCollision early if it is still running.
            mSlowlyAnimationAfterCollisionIsFinish = true;
            CharacterManager.IngameManager.EnemySpawn.HittedEnemy.SetAnimationDefaultSpeed();

            CharacterManager.IngameManager.IngameUIManager.OpenPanel(InGamePanels.Cards, null);
            CharacterManager.CardManager.SetCards(CardType.Enemy);
        }

        public void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag.Equals(mCollisionMarkedGoal))
            {
                CharacterManager.GoalManager.IsMarkedGoal = true;
                CharacterManager.IngameManager.IngameUIManager.MiniMap.CloseMarkedGoalPositionImages();
            }
            else if (other.gameObject.tag.Equals(mCollisionKoniEntry))
            {
                // Disables the trigger collider so each tutorial step panel opens only once per
                // cone.
                other.gameObject.GetComponent<BoxCollider>().enabled = false;
                CharacterManager.IngameManager.IngameUIManager.PanelTutorial.OpenTutorialStepPanel(2);
            }
            else if (other.gameObject.tag.Equals(mCollisionKoniExit))
            {
                other.gameObject.GetComponent<BoxCollider>().enabled = false;
                CharacterManager.IngameManager.IngameUIManager.PanelTutorial.OpenTutorialStepPanel(3);
            }
        }

        /// <summary>
        /// Pauses the run and picks the card set from the player's z. With ShotThreshold (-10, 10),
        /// a z of -12 or 10 gives cross-ball cards, and a z of 3 gives shot cards.
        /// </summary>
        public void ChooseShotOrCrossBall()
        {
            CharacterManager.SpecialPause = true;
            SetDefaultRotation();
            if (transform.position.z <= ShotThreshold.x || transform.position.z >= ShotThreshold.y)
            {
                ShowCardTypes(CardType.CrossBall);
            }
            else
            {
                ShowCardTypes(CardType.Shot);
            }
        }

        /// <summary>
        /// Applies the same z test as ChooseShotOrCrossBall without opening cards, but it still
        /// resets the yaw as a side effect.
        /// </summary>
        public bool IsCrossBall()
        {
            SetDefaultRotation();
            if (transform.position.z <= ShotThreshold.x || transform.position.z >= ShotThreshold.y) 
                return true;
            else 
                return false;
        }

        public void ShowCardTypes(CardType cardType)
        {           
            CharacterManager.IngameManager.IngameUIManager.OpenPanel(InGamePanels.Cards, null);
            CharacterManager.CardManager.SetCards(cardType);
        }

        /// <summary>
        /// Adds 3 to Speed for the given number of seconds, then sets it back to the character's
        /// base speed.
        /// </summary>
        public System.Collections.IEnumerator SpeedUpCoroutine(int time)
        {
            Debug.Log("SpeedUpCoroutinue.Time : " + time);
            Speed += 3;
            yield return new WaitForSeconds(time);
            Speed = CharacterManager.CharacterItem.Speed;
        }

        public void SpeedUp(int time)
        {
            // Stops a running boost and restores base speed first, so boosts don't stack. With a
            // base of 5, two quick calls give 8, not 11.
            if (currentCoroutine != null)
            {
                StopCoroutine(currentCoroutine);
                Speed = CharacterManager.CharacterItem.Speed;
            }
            currentCoroutine = SpeedUpCoroutine(time);
            StartCoroutine(currentCoroutine);
        }

        void OnDestroy()
        {
            // Removes every subscription made in Initialize. The null checks cover managers that
            // may already be gone when this object is destroyed.
            PlayGame.OnPlayerMovement -= PlayerStart;

            if (CharacterManager != null)
            {
                if (CharacterManager.EfforController != null)
                {
                    CharacterManager.EfforController.OnEffortOver -= EffortOver;
                }
                if (CharacterManager.IngameManager != null &&
                    CharacterManager.IngameManager.IngameUIManager != null &&
                    CharacterManager.IngameManager.IngameUIManager.PanelSettings != null)
                {
                    CharacterManager.IngameManager.IngameUIManager.PanelSettings.OnChangeInput -= ChangeInput;
                }
            }
        }

        /// <summary>
        /// Moves the player back along x by metre but never below x = 1, and reports the distance
        /// actually moved. For example, x = 5 and metre = 10 give xPos 1, and OnMoveBack receives
        /// 4.
        /// </summary>
        public void BackRePosition(int metre)
        {
            float lastPositionX = transform.position.x;
            float xPos = (transform.position.x - metre) < 1f ? 1f : transform.position.x - metre;
            float checkMoveFarFromPlayer = (lastPositionX - xPos);
           
            transform.position = new Vector3(xPos, transform.position.y, transform.position.z);

            if (OnMoveBack != null)
            {
                OnMoveBack(checkMoveFarFromPlayer);
            }

            Debug.Log(checkMoveFarFromPlayer + " metre geriye git!");
        }

        /// <summary>
        /// Sets the players first start position after goal.
        /// </summary>
        public void SetFirstPositionAfterGoal()
        {
            transform.position = CharacterManager.StartPosition.position;
            CharacterManager.IngameManager.EnemySpawn.AfterGoal();
            isShooting = false;
            CharacterManager.IngameManager.CameraController.SetFollowCamera();
            ForverPlayer.gameObject.SetActive(false);
        }

        public void BackFromTouchline()
        {
            CharacterManager.IngameManager.IngameUIManager.OpenBlackScreen();
            // Uses the same back-off rule with a fixed 10 units: x = 8 becomes 1, x = 30 becomes
            // 20. Unlike BackRePosition, it also resets y and z to 0.
            float xPos = (transform.position.x - 10) < 1f ? 1f : transform.position.x - 10;
            transform.position = new Vector3(xPos, 0, 0);
        }

        private void GetPositionZNewArray()
        {
            EnemyTargetPositions = new float[Targets.Length];
            for (int i = 0; i < EnemyTargetPositions.Length; i++)
            {
                EnemyTargetPositions[i] = Targets[i].position.z;
            }
        }

        /// <summary>
        /// Returns the target whose stored z ClosestValue picks for the given z. Array.IndexOf
        /// returns the first match, so equal z values resolve to the earliest target.
        /// </summary>
        public Transform GetTarget(float z)
        {
            var val = EnemyTargetPositions.ClosestValue(z);
            var ind = Array.IndexOf(EnemyTargetPositions, val);
            return Targets[ind];
        }

        public void StartTriggerAnimationWitoutState(string animationName)
        {
            PlayerAnimator.SetTrigger(animationName);
        }
        /// <summary>
        /// Known names switch the state machine directly. Any other name is treated as a cross
        /// animation: it gets a "Left" prefix when z is positive, otherwise "Right" (z = 0 gives
        /// Right), and goes to ForverPlayer before the Orta state begins.
        /// </summary>
        public void StartAnimationState(string animationName)
        {
            PlayerState state;
            Debug.Log("Collision is on and animationName : " + animationName);
            if (animationPlayerState.TryGetValue(animationName, out state))
            {
                Debug.Log("Next Player State : " + state);
                mPlayerStateMachine.ChangeState(state);
            }
            else
            {
                Debug.Log("Starting orta");
                string dir = transform.position.z > 0 ? "Left" : "Right";
                ForverPlayer.ForverAnimName = dir + animationName;
                mPlayerStateMachine.ChangeState(PlayerState.Orta);
                CharacterManager.IngameManager.FollowCamera.StartCameraMovementCrossBall();
                // Invoked by method name after the current animation length, so renaming
                // FocusForverPlayer would silently break this call.
                Invoke("FocusForverPlayer", CurrentAnimationLength);
            }
        }
        /// <summary>
        /// A failed trick swaps the requested animation for the fail trigger. A successful one
        /// first moves the camera to the trick view. In both cases the game mode's after-collision
        /// step runs afterwards.
        /// </summary>
        public void CollisionEnemyForAnimationState(string animatorName, bool isTrick)
        {
            if (!isTrick)
            {
                animatorName = mFailAnimationForPlayer;
            }
            else
            {
                CharacterManager.IngameManager.FollowCamera.StartCameraMovementToTrickPlayer();
            }

            SetTricksAnimations(animatorName, isTrick);
            CharacterManager.IngameManager.CurrentGameMode.AfterCollisionWithEnemy();
        }

        public void SetTricksAnimations(string animatorName, bool isTrick)
        {
            if (isTrick)
            {
                // Places the hit enemy PlayerEnemyDifferentPos units ahead of the player on x;
                // Initialize sets that value to 3.
                SetEnemyNewPosition(PlayerEnemyDifferentPos);
            }
            StartAnimationState(animatorName);
            // The hit enemy enters its Tokez state whether or not the trick succeeded.
            CharacterManager.IngameManager.EnemySpawn.HittedEnemy.EnemyStateMachine.ChangeState(EnemyState.Tokez);
        }

        public void SetEnemyNewPosition(float xPos)
        {
            Vector3 playerPos = transform.position;
            EnemyMovement enemy = CharacterManager.IngameManager.EnemySpawn.HittedEnemy;
            enemy.transform.position = playerPos + new Vector3(xPos, 0, 0);
        }

        /// <summary>
        /// Shows ForverPlayer, blocks enemy movement and sends every enemy that has a state machine
        /// to Dead.
        /// </summary>
        internal void OpenForverPlayer()
        {
            ForverPlayer.gameObject.SetActive(true);
            CharacterManager.IngameManager.EnemySpawn.CanMovement = false;
            foreach (var e in CharacterManager.IngameManager.EnemySpawn.Enemies)
            {
                if (e.EnemyStateMachine != null)
                {
                    e.EnemyStateMachine.ChangeState(EnemyState.Dead);
                }
            }
        }

        internal void FocusForverPlayer()
        {
            CharacterManager.IngameManager.CameraController.SetOrtaCamera();
            ForverPlayer.StartAnimation();
        }

        /// <summary>
        /// Undoes the pause set by CollisionEnemy: it resumes substitution, boost and enemy
        /// running, returns the player to Run and restores default speed.
        /// </summary>
        internal void AfterTrickAnimation()
        {
            CharacterManager.SpecialPause = false;
            CharacterManager.IngameManager.EnemySpawn.StopSubstitution = false;
            CharacterManager.IngameManager.IngameUIManager.ButtonBoost.SetButtonActivationTo(true);
            PlayerStateMachine.ChangeState(PlayerState.Run);
            CharacterManager.IngameManager.EnemySpawn.CurrentEnemySpawn.RunAllEnemies();
            CharacterManager.SetPlayerSpeedDefault();
        }

        internal void AfterShotAnimation()
        {
            CharacterManager.IngameManager.GoalKeeper.GoalKeeperTime();
        }



        /// <summary>
        /// Activates the object before Initialize, so components are live when events are
        /// subscribed.
        /// </summary>
        public void Show(CharacterManager characterManager)
        {
            gameObject.SetActive(true);
            Initialize(characterManager);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            // ForverPlayer is hidden as well, because it can be active on its own after a cross.
            ForverPlayer.gameObject.SetActive(false);
        }

        private void ChangeInput(int value)
        {
            InputTypes = (InputTypes)value;
        }

        public void SetDefaultRotation()
        {
            // Keeps the x and z tilt and sets only the yaw to 0.
            float xRot = transform.eulerAngles.x;
            float zRot = transform.eulerAngles.z;
            transform.eulerAngles = new Vector3(xRot, 0, zRot);  // Sets Animator forward and back direction to 0 
        }

        /// <summary>
        /// Last z sampled by PlayerLastPosition. It stays 0 until the first sample, so early
        /// direction checks compare against z = 0.
        /// </summary>
        float mPlayerLastPositionZ;
        /// <summary>
        /// Compares the current z with the z saved by PlayerLastPosition, which PlayInvokePlayer
        /// samples every half second while the player runs.
        /// </summary>
        public PlayerDirection GetCharacterDirection()
        {
            // A rise in z reads as Left and a drop as Right. No change, including when the player
            // is stopped between samples, reads as Middle.
            float dir = transform.position.z - mPlayerLastPositionZ;

            if (dir > 0)
            {
                mPlayerDirection = PlayerDirection.Left;
            }
            else if (dir < 0)
            {
                mPlayerDirection = PlayerDirection.Right;
            }
            else
            {
                mPlayerDirection = PlayerDirection.Middle;
            }

            return mPlayerDirection;
        }

        public void PlayerLastPosition()
        {
            mPlayerLastPositionZ = transform.position.z;
        }

        public void PlayInvokePlayer()
        {
            // Samples z every 0.5 seconds, starting 0.5 seconds after the call, until
            // StopInvokePlayer cancels it by the same method name.
            InvokeRepeating("PlayerLastPosition", 0.5f, 0.5f);
        }

        public void StopInvokePlayer()
        {
            CancelInvoke("PlayerLastPosition");
        }

        public void SetPlayerBallInShot(bool isActive)
        {
            PlayerBall.SetActive(isActive);
        }

        bool mSlowlyAnimationAfterCollisionIsFinish;
        /// <summary>
        /// The clamp in FixedUpdate uses this value. BorderLimit is 0 until this runs, which would
        /// hold z at 0.
        /// </summary>
        public void SetBorderLimit(float border = 45)
        {
            BorderLimit = border;
        }

    }

}
