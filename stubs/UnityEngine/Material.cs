// Stand-in for Unity's UnityEngine.Material: a render material; a blank placeholder that keeps its
// main texture (nothing is rendered).
namespace UnityEngine
{
    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }
}
