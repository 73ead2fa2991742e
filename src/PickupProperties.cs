/*
 * Holds one pickup's state and behaviour. Initialize puts a pickup into its collectable state and
 * Activate into its collected state, each toggling CanTrigger, the collider's trigger flag, the
 * animator triggers and the particle. Time-attack pickups also watch the player each frame and ask
 * their PickupSystem to move them once passed.
 */
using UnityEngine;

public class PickupProperties : FootballBehaviour 
{
	public PickupSystem PickupSystem { get; set; }

    internal Vector2 mEffordInterval = new Vector2(1f, 11f);
    /// <summary>
    /// PickupSystem.GainTrophy reads this as the random trophy range.
    /// </summary>
    internal Vector2 mThrophyInterval = new Vector2(1f, 6f);

    internal int mEffordRate = 30;
    internal int mSkillCardRate = 30;
    internal int mXpRate = 20;
    internal int mSpeedRate = 20;

    public ParticleSystem Particle;

    internal int MinimapId;
    public bool CanTrigger = true;

    public bool IsActiveInTimeAttack;

	// Update is called once per frame
	void Update () 
    {
        if(!IsActiveInTimeAttack)
        {
            return;
        }

        UpdateVisibility();
	}

    void UpdateVisibility()
    {
        // The pickup counts as passed once the player is more than 10 units further along x. For a
        // pickup at 100 and a player at 111, 101 > 100.
        bool hasSeen = PickupSystem.IngameManager.CharacterManager.PlayerMovement.Transform.position.x - 10 > Transform.position.x;
        
        if(hasSeen)
        {
            PickupSystem.RefreshPositions(this);
        }
    }

    public void Initialize(PickupSystem pickupSystem)
    {
        if (pickupSystem != null)
        {
            PickupSystem = pickupSystem;
        }

        CanTrigger = true;
        Collider.isTrigger = false;

        Animator.ResetTrigger("Activate");
        Animator.SetTrigger("Idle");

        Particle.gameObject.SetActive(true);
        Particle.Play();
    }

    public void Activate()
    {
        CanTrigger = false;
        Collider.isTrigger = true;

        Animator.ResetTrigger("Idle");
        Animator.SetTrigger("Activate");

        Particle.gameObject.SetActive(false);
        Particle.Stop();
    }
}
