// Stand-in for Unity's UnityEngine.MeshRenderer (see Renderer).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
