/*
 * Picks one random forma per InitGraphics call and gives every renderer in EnemiesRenderers a
 * random face material of that forma, set through sharedMaterial.
 */
using System;
    using UnityEngine;
    using Random = UnityEngine.Random;

    namespace Enemy
    {
        public class RunGoalEnemyGraphics : EnemyGraphicSettings
        {
            public RunGoalEnemyGraphics() {}

            public override void InitGraphics()
            {
                CurrentFormaIndex = Random.Range(0, FormaMaterials.Length);
                foreach (var enemiesRenderer in EnemiesRenderers)
                {
                    var forma = FormaMaterials[CurrentFormaIndex];
                    var mat = forma.FormaFaceMaterials[Random.Range(0, forma.FormaFaceMaterials.Length)];
                    enemiesRenderer.sharedMaterial = mat;
                }
            }
        }
    }
