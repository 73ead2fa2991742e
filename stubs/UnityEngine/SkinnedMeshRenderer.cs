// Stand-in for Unity's UnityEngine.SkinnedMeshRenderer (see Renderer).
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
