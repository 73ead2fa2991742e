using UnityEngine;

/// <summary>
/// scnTimeAttack (added on top of scnMainInGame): the mode's settings (lane border, camera start) and
/// the ground: four tiles of 128 in a row, each under a trigger whose PlaneProperty moves the tile 512
/// ahead, past the last, when the player leaves it.
/// </summary>
public static class TimeAttackScene
{
    private const int mTileCount = 4;

    public static void Build()
    {
        var mode = SceneWiring.Add<TimeAttackMode>("TimeAttackMode");
        mode.BorderLimit = 2f;
        mode.CameraStartPosition = new Vector3(-6f, 3f, 0f);
        SceneWiring.Fill(mode.gameObject);
        for (int i = 0; i < mTileCount; i++)
        {
            Transform tile = SceneWiring.Create("Ground" + i, null).transform;
            tile.position = new Vector3(128f * i, 0f, 0f);
            var trigger = SceneWiring.Create("GroundTrigger", tile, typeof(BoxCollider), typeof(PlaneProperty));
            trigger.GetComponent<BoxCollider>().isTrigger = true;
            trigger.GetComponent<BoxCollider>().size = new Vector3(128f, 4f, 100f);
        }
    }
}
