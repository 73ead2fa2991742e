/*
 * Applies cosmetic materials. Every ball mesh gets an independently random ball material, and the
 * player mesh gets the forma material saved under the SelectedFormaId preference.
 */
using System;
using UnityEngine;

public class GraphicSelection : FootballBehaviour
{
    public Material[] BallMaterials;
    public MeshRenderer[] BallMeshes;

    public Material[] FormaMaterials;
    public SkinnedMeshRenderer PlayerMesh;

    private Player.PlayerMovement mPlayerMovement;

    public void Initialize(Player.PlayerMovement playerMovement)
    {
        mPlayerMovement = playerMovement;

        foreach (MeshRenderer meshRenderer in BallMeshes)
        {
            meshRenderer.material = BallMaterials[UnityEngine.Random.Range(0, BallMaterials.Length)];
        }
            

        // The stored value is used directly as an index into FormaMaterials; it is 0 when none is
        // saved.
        int selectedFormaIndex = PlayerPrefs.GetInt("SelectedFormaId", 0);

        PlayerMesh.material = FormaMaterials[selectedFormaIndex];
    }
}
