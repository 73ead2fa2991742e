// Stand-in for Unity's UnityEngine.Texture: an image's size; no pixels are kept.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; internal set; }

        public int height { get; internal set; }
    }
}
