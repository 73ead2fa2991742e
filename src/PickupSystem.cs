/*
 * Base for the mode-specific pickup managers. Initialize stores the IngameManager and initializes
 * every pickup in the PickupPrefabs pool. Subclasses then draw pickups from the pool with
 * RandomPickup, which moves each chosen one into mInUsePickups. ActivatePickup counts collections,
 * and trophy and effort gains go out through events that fire only when subscribed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PickupSystem : FootballBehaviour 
{
	public event Action<int> OnThrophyGain;
	public event Action<int> OnEffortGain;
    public List<GameObject> PickupPrefabs;
    public MiniMap Minimap;

    public int MaxPickupCount { get; set; }
    public IngameManager IngameManager { get; set; }

    public int EffortGainValue;

    public int CollectedPickupCount;

	public virtual void Initialize(IngameManager ingame)
    {
        IngameManager = ingame;
		InitPickups();
    }

	public virtual void ActivatePickup(PickupProperties pickup)
    {
        pickup.Activate();
        CollectedPickupCount++;
    }

    public virtual void GainTrophy(PickupProperties pickup)
    {     
		// Float Range includes both ends, so with the 1–6 interval the cast yields 1 to 5, and 6
		// only on an exact 6.0.
		int gainAmount = (int) UnityEngine.Random.Range(pickup.mThrophyInterval.x, pickup.mThrophyInterval.y);

		if (OnThrophyGain != null)
		{
			OnThrophyGain (gainAmount);
		}
    }

    public virtual void GainEffort(PickupProperties pickup, int gainValue)
    {
		if (OnEffortGain != null)
		{
			OnEffortGain (gainValue);
		}
    }

    public virtual void InitPickups()
    {
        foreach (GameObject prefab in PickupPrefabs)
        {
            prefab.GetComponent<PickupProperties>().Initialize(IngameManager.CurrentPickupSystem);
        }
    }

    public virtual void SpawnPickup()
    {

    }

    public virtual void RefreshPositions(bool isGoal)
    {
    }

    public virtual void RefreshPositions(PickupProperties pickup)
    {       
    }

    public virtual GameObject RandomPickup()
    {
        // Each call shrinks the pool by one, so the pool must not be empty: Range(0, 0) gives 0,
        // and index 0 of an empty list throws.
        GameObject pickupObject = PickupPrefabs[UnityEngine.Random.Range(0, PickupPrefabs.Count)];
        mInUsePickups.Add(pickupObject);
        PickupPrefabs.Remove(pickupObject);

        return pickupObject;
    }
    public List<GameObject> mInUsePickups = new List<GameObject>();
}
