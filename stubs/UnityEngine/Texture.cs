// Stand-in for Unity's UnityEngine.Texture: an image; neither its size nor its pixels are kept.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
