/*
 * Base game-mode component that wires itself to an IngameManager and gives subclasses virtual
 * hooks for start, collision, card clicks, finish and restart. Initialize must run first, because
 * it stores the manager and the PlayerMovement that later calls and OnDestroy dereference. It
 * subscribes StartGame to the manager's OnStartGame event and OnDestroy removes it. It also plays
 * a random atmosphere sound and shows the boost hint ten seconds later. The gained-chest list is
 * saved to and loaded from PlayerPrefs as JSON under one shared key.
 */
using System;
using System.Collections.Generic;
using System.Net.Mime;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Player;
using UnityEngine;

public class GameMode : MonoBehaviour
{
    public float BorderLimit;
    public float EnemyLostOnScreen;

    public List<BallChestItem> GainedChests = new List<BallChestItem>();
    internal IngameManager    IngameManager;

    private bool isGameStart;

    public Vector3 CameraStartPosition;

    public Color          FogColor      = Color.white;
    public FogMode        FogType;
    public float          FogDensity;
    public Vector2        FogThreshold;
    public GameObject     LevelUpParticle;


    protected WebConnection mWebConnection
    {
        get { return WebConnection.Instance; }
    }

    public PlayerMovement PlayerMovement { get; set; }


    public virtual void Initialize(IngameManager ingameManager)
    {
        // Each Initialize overwrites any value set in the inspector with 2.
        EnemyLostOnScreen = 2f;
        this.IngameManager = ingameManager;

        PlayerMovement = this.IngameManager.CharacterManager.PlayerMovement;

        IngameManager.OnStartGame +=StartGame;

        // This is called on the manager's current game mode rather than on this, so a subclass
        // override runs through virtual dispatch.
        this.IngameManager.CurrentGameMode.SetGameModeProperty();
        this.IngameManager.CharacterManager.EfforController.Initialize(this.IngameManager.CharacterManager);

        // The integer Range excludes its maximum, so the index is 0 or 1, giving the first two
        // AtmosphereSoundTypes values.
        var soundIndex = UnityEngine.Random.Range(0, 2);
        
        this.IngameManager.WebConnection.SoundManager.PlayAtmosphereSounds((AtmosphereSoundTypes)soundIndex);
        
        // Invoke looks the method up by name, so renaming ActiveBoostButton silently stops the
        // hint from appearing.
        Invoke("ActiveBoostButton", 10f);
    }

    private void ActiveBoostButton()
    {
        // A missing key or a stored 0 shows the hint, and any other stored value keeps it hidden.
        var boostVisibility = PlayerPrefs.GetInt("BOOST_BUTTON", 0) == 0;
        
        if (boostVisibility)
        {
            this.IngameManager.IngameUIManager.BoostSignImage.SetActive(true);
        }
    }

    public virtual void SetGameModeProperty()
    {
    }

    public virtual void AfterCollisionWithEnemy()
    {
    }

    void StartGame()
    {
        isGameStart = true;
    }
    
    public virtual void PlayerMovement_Execute()
    {
        // This is exact float equality, so rotation is blocked only when |z| equals BorderLimit
        // precisely; with BorderLimit 5, z = -5 blocks it but z = -4.999 does not.
        if (Mathf.Abs(PlayerMovement.transform.position.z) == BorderLimit)
        {
            PlayerMovement.RotationAllow = false;
        }
        else
        {
            PlayerMovement.RotationAllow = true;
        }
    }

    public virtual void OnClickCard(CardProperty card)
    {
    }

    void OnDestroy()
    {
        IngameManager.OnStartGame -= StartGame;
    }

    public virtual Vector3 InitStartCameraPosition()
    {
        return Vector3.zero;
    }

    public virtual void FinishGame()
    {
        this.IngameManager.WebConnection.SoundManager.StopPlayerInteractionSounds();
    }
    
    
    public void GetChestList()
    {
        // When the key is absent, GainedChests keeps whatever it already holds.
        if (PlayerPrefs.HasKey("BallChestGainData"))
        {
            string serializedList = PlayerPrefs.GetString("BallChestGainData");
            GainedChests = JsonConvert.DeserializeObject<List<BallChestItem>>(serializedList);
            
        }
       
    }

    public void SaveChestList()
    {
        // The key must match the one GetChestList reads, or saved chests are never loaded back.
        string serializedList = JsonConvert.SerializeObject(GainedChests);
        PlayerPrefs.SetString("BallChestGainData", serializedList);

    }

    public virtual void RestartGame()
    {
    }
}
