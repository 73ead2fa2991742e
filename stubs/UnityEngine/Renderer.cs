// Stand-in for Unity's UnityEngine.Renderer: keeps enabled and its material; nothing is drawn.
// material and sharedMaterial are one slot here (Unity's per-renderer copy is not made).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public Material material { get; set; }

        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }
    }
}
