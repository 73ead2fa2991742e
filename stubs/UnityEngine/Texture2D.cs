// Stand-in for Unity's UnityEngine.Texture2D: a blank image placeholder of a size.
namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        public Texture2D() : this(1, 1)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
