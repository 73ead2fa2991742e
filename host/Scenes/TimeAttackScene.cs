using UnityEngine;

/// <summary>
/// scnTimeAttack (added on top of scnMainInGame): the mode's settings (lane border, camera start).
/// </summary>
public static class TimeAttackScene
{
    public static void Build()
    {
        var mode = SceneWiring.Add<TimeAttackMode>("TimeAttackMode");
        mode.BorderLimit = 2f;
        mode.CameraStartPosition = new Vector3(-6f, 3f, 0f);
        SceneWiring.Fill(mode.gameObject);
    }
}
