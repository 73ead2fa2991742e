/*
 * Cup-mode enemy look: uses the forma index chosen by the CupMode game mode and gives every enemy
 * renderer a random face material from that forma.
 */
using UnityEngine;

namespace Enemy
{
    public class CupModeEnemyGraphics : EnemyGraphicSettings
    {
        public override void InitGraphics()
        {
            CurrentFormaIndex = ((CupMode)InGameManager.CurrentGameMode).CurrentEnemyFormaIndex;

            foreach (var enemyRenderer in EnemiesRenderers)
            {
                var forma = FormaMaterials[CurrentFormaIndex];
                // Int Random.Range excludes the maximum, so any index from 0 to Length-1 can come
                // up, and two renderers can get the same face.
                var material = forma.FormaFaceMaterials[Random.Range(0, forma.FormaFaceMaterials.Length)];
                enemyRenderer.sharedMaterial = material;
            }
        }
    }
}
