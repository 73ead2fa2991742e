/*
 * Time-attack pickup manager that reuses one pickup, moving it 100 units further along x whenever
 * it is collected or passed. Initialize spawns it from the pool and subscribes to pickups, and
 * OnDisable unsubscribes.
 */
using UnityEngine;

public class TimeAttackPickup : PickupSystem 
{
	private Vector2 mSpawnIntervalZPosition = new Vector2(-2f, 2f);
	private float lastPickupXPosition;

	public override void Initialize(IngameManager ingame)
	{
		base.Initialize (ingame);

		IngameManager.CharacterManager.PlayerMovement.OnPickup += ActivatePickup;

		SpawnPickup ();
	}

	public override void ActivatePickup(PickupProperties pickup)
	{
        base.ActivatePickup(pickup);

        GainEffort(pickup, EffortGainValue);

        // This runs after Activate, so the pickup is back in its collectable state at its new spot
        // within the same call.
        RefreshPositions(pickup); 
	}

    public override void InitPickups()
    {
        base.InitPickups();
    }

	public override void RefreshPositions(PickupProperties pickup)
	{
        base.RefreshPositions(pickup);

		// If the player is far ahead, the pickup's Update triggers this again each frame, 100
		// units at a time. With the player at 350 and the pickup at 100, it goes to 200, then 300,
		// then 400.
		pickup.transform.position = Reposition();
        pickup.Initialize(this);
	}

	private Vector3 Reposition()
	{
		// The value starts at 0, so the first spawn sits at x 100, then 200, 300 and so on, with z
		// random within ±2.
		lastPickupXPosition += 100;
		float randomPosZ = UnityEngine.Random.Range (mSpawnIntervalZPosition.x, mSpawnIntervalZPosition.y);

		return new Vector3 (lastPickupXPosition, 0.5f, randomPosZ);
	}

	public override void SpawnPickup()
	{   
        GameObject pickupObject = RandomPickup();
        PickupProperties pickup = pickupObject.GetComponent<PickupProperties>();

		pickupObject.transform.position = Reposition();

        pickup.Initialize(this);
        pickup.IsActiveInTimeAttack = true;

        base.SpawnPickup();
	}

	public void OnDisable()
	{
		if(IngameManager != null && IngameManager.CharacterManager != null && IngameManager.CharacterManager.PlayerMovement != null)
		{
			IngameManager.CharacterManager.PlayerMovement.OnPickup -= ActivatePickup;
		}
	}
}
