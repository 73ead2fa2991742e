/*
 * Base for per-mode enemy graphics. Initialize stores the manager and subscribes to the static
 * start-game event. At game start, the manager's current graphic setting runs InitGraphics, and
 * that setting need not be this instance. OnDestroy removes the subscription.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Enemy
{
    public abstract class EnemyGraphicSettings : FootballBehaviour
    {
        internal IngameManager InGameManager;
        public Formas[] FormaMaterials;
        public int CurrentFormaIndex;
        public List<Renderer> EnemiesRenderers = new List<Renderer>();

        #region Methods

        public abstract void InitGraphics();

        public virtual void Initialize(IngameManager ingameManager = null)
        {
            InGameManager = ingameManager;
            // IngameManager here names the type, so OnStartGame is static and outlives this
            // object; OnDestroy has to remove this same handler.
            IngameManager.OnStartGame += InitializeGraphics;
        }

        public virtual void InitializeGraphics()
        {
            InGameManager.CurrentEnemyGraphicSetting.InitGraphics();
        }

        public virtual void OnDestroy()
        {
            IngameManager.OnStartGame -= InitializeGraphics;
        }

        #endregion
    }

    #region Classes

    /// <summary>
    /// Serializable so each forma's face materials can be filled in the inspector; subclasses index
    /// FormaMaterials by CurrentFormaIndex.
    /// </summary>
    [System.Serializable]
    public class Formas
    {
        public Material[] FormaFaceMaterials;
    }

    #endregion
}
