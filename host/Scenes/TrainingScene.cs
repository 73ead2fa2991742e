using System.Collections.Generic;
using Enemy;
using UnityEngine;

/// <summary>
/// scnTraining (added on top of scnMainInGame): the tutorial mode with its narrow lane, the cones
/// that open steps 2 and 3, the training cup, the one tutorial defender and the side particles.
/// </summary>
public static class TrainingScene
{
    public static void Build()
    {
        var mode = SceneWiring.Add<TrainingMode>("TrainingMode");
        mode.BorderLimit = 10f;
        mode.CameraStartPosition = new Vector3(-6f, 3f, 0f);

        mode.TrainingEnemy = SceneWiring.Add<TrainingEnemy>("TrainingEnemy", mode.transform);
        var defender = SceneWiring.Create("Defender", mode.TrainingEnemy.transform, typeof(CharacterController), typeof(Animator), typeof(EnemyMovement));
        defender.tag = "Enemy";
        defender.GetComponent<EnemyMovement>().runSpeed = 6f;
        mode.TrainingEnemy.Enemies = new List<EnemyMovement> { defender.GetComponent<EnemyMovement>() };

        Trigger("KoniEntry", mode.transform, 10f);
        Trigger("KoniExit", mode.transform, 30f);
        var cup = SceneWiring.Create("TrainingCup", mode.transform, typeof(BoxCollider), typeof(Animator), typeof(PickupProperties));
        cup.tag = "TrainingCup";
        cup.transform.position = new Vector3(-50f, 0f, 0f);
        SceneWiring.Create("SideParticles", mode.transform, typeof(ParticleSystem));
        SceneWiring.Fill(mode.gameObject);
    }

    private static void Trigger(string tag, Transform parent, float x)
    {
        var cone = SceneWiring.Create(tag, parent, typeof(BoxCollider));
        cone.tag = tag;
        cone.GetComponent<BoxCollider>().isTrigger = true;
        cone.transform.position = new Vector3(x, 0f, 0f);
    }
}
