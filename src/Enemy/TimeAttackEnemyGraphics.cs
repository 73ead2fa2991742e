/*
 * Picks one random forma per InitGraphics call and gives each renderer in EnemiesRenderers a
 * random face material of that forma, set through its material property.
 */
using System;
    using UnityEngine;
    using Random = UnityEngine.Random;

    namespace Enemy
    {
        public class TimeAttackEnemyGraphics : EnemyGraphicSettings
        {
            public TimeAttackEnemyGraphics() {}

            public override void InitGraphics()
            {
                CurrentFormaIndex = Random.Range(0, FormaMaterials.Length);
                for (int i = 0; i < EnemiesRenderers.Count; i += 1)
                {
                    var enemiesRenderer = EnemiesRenderers[i];
                    var forma = FormaMaterials[CurrentFormaIndex];
                    var mat = forma.FormaFaceMaterials[Random.Range(0, forma.FormaFaceMaterials.Length)];
                    enemiesRenderer.material = mat;
                }
            }
        }
    }
