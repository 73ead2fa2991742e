/*
 * Run-to-goal pickup manager that keeps three pickups in fixed distance bands. Initialize spawns
 * them from the pool, each with a minimap marker indexed by its spawn slot. Every goal result,
 * scored or missed, then moves all of them to fresh random spots with their side mirrored.
 * Collecting one grants EffortGainValue effort and hides its marker, and OnDisable drops both
 * subscriptions.
 */
using UnityEngine;
using System;

public class RunToGoalPickup : PickupSystem 
{
    private int sign = 1;
    /// <summary>
    /// Slot i uses x range mSpawnDistances[i] and z range mSpawnSides[i], so MaxPickupCount must
    /// stay at 3 or less.
    /// </summary>
    private Vector2[] mSpawnDistances = {new Vector2(20, 43), new Vector2(52, 75), new Vector2(84, 110)};
    private Vector2[] mSpawnSides = {new Vector2(-35, -5), new Vector2(10, 35), new Vector2(-30, 30)};

    public override void Initialize(IngameManager ingame)
    {
        base.Initialize(ingame);
        IngameManager.CharacterManager.GoalManager.OnGoal += RefreshPositions;
        IngameManager.CharacterManager.PlayerMovement.OnPickup += ActivatePickup;

        // This is set before SpawnPickup, whose loop reads it.
        MaxPickupCount = 3;

        SpawnPickup();
    }

    public override void ActivatePickup(PickupProperties pickup)
    {
        base.ActivatePickup(pickup);

        GainEffort(pickup, EffortGainValue);
        
        Minimap.PickupTransforms[pickup.MinimapId].gameObject.SetActive(false);
    }

    public override void InitPickups()
    {
        base.InitPickups();
    }

    public override void RefreshPositions(bool isGoal)
    {
        base.RefreshPositions(isGoal);

        // The sign flips on each call: band (-35, -5) times -1 becomes 5 to 35, so slot 0 swaps
        // sides after each goal.
        sign *= -1;
        for (int i = 0; i < mInUsePickups.Count; i++)
        {     
            float rndDistance = UnityEngine.Random.Range(mSpawnDistances[i].x, mSpawnDistances[i].y);
            float rndPos = UnityEngine.Random.Range(mSpawnSides[i].x, mSpawnSides[i].y) * sign;

            // mInUsePickups was filled in spawn order, so index i matches the pickup's MinimapId.
            PickupProperties pickup = mInUsePickups[i].GetComponent<PickupProperties>();

            pickup.Initialize(this);

            // Initialize has just set CanTrigger, so every in-use pickup, collected or not, is
            // moved and re-marked here.
            if (pickup.CanTrigger)
            {
                pickup.transform.position = new Vector3(rndDistance, 0.5f, rndPos);

                pickup.Animator.SetTrigger("Idle");

                Minimap.SetPickupPosition(rndDistance, rndPos, i);
            }
        }

        Debug.Log("RunToGoalPickup REFRESH POSITIONS");
    }

    public override void SpawnPickup()
    {
        for (int i = 0; i < MaxPickupCount; i++)
        {
            float rndDistance = UnityEngine.Random.Range(mSpawnDistances[i].x, mSpawnDistances[i].y);
            float rndPos = UnityEngine.Random.Range(mSpawnSides[i].x, mSpawnSides[i].y);

            GameObject prefab = RandomPickup();
            PickupProperties pickup = prefab.GetComponent<PickupProperties>();

            prefab.transform.position = new Vector3(rndDistance, 0.5f, rndPos);
            pickup.MinimapId = i;
            Minimap.SetPickupPosition(rndDistance, rndPos, i);

            pickup.Initialize(this);
        }

        base.SpawnPickup();
    }

    public void OnDisable()
    {
        if(IngameManager != null && IngameManager.CharacterManager != null)
        {
            if(IngameManager.CharacterManager.GoalManager != null)
            {
                IngameManager.CharacterManager.GoalManager.OnGoal -= RefreshPositions;
            }

            if(IngameManager.CharacterManager.PlayerMovement != null)
            {
                IngameManager.CharacterManager.PlayerMovement.OnPickup -= ActivatePickup;
            }
        }
    }
}
