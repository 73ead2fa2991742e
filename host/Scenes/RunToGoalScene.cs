using UnityEngine;

/// <summary>
/// scnRunToGoal (added on top of scnMainInGame; Cup mode reuses it): the modes' settings (border,
/// fog, camera start) and the level-up particle.
/// </summary>
public static class RunToGoalScene
{
    public static void Build()
    {
        var mode = SceneWiring.Add<RunToGoalMode>("RunToGoalMode");
        mode.BorderLimit = 45f;
        mode.CameraStartPosition = new Vector3(-6f, 3f, 0f);
        mode.FogType = FogMode.Linear;
        mode.FogThreshold = new Vector2(40f, 160f);
        mode.LevelUpParticle = SceneWiring.Create("LevelUpParticle", mode.transform, typeof(ParticleSystem));
        mode.LevelUpParticle.SetActive(false);
        var cup = SceneWiring.Add<CupMode>("CupMode");
        cup.BorderLimit = 45f;
        cup.CameraStartPosition = mode.CameraStartPosition;
        SceneWiring.Fill(mode.gameObject, cup.gameObject);
    }
}
