// Stand-in for Unity's UnityEngine.UI.LayoutElement: keeps its layout sizes; no layout is computed.
namespace UnityEngine.UI
{
    public class LayoutElement : EventSystems.UIBehaviour
    {
        /// <summary>-1 means unset, as in Unity.</summary>
        public virtual float minHeight { get; set; } = -1f;
    }
}
