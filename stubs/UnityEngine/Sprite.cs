// Stand-in for Unity's UnityEngine.Sprite: an image for the UI; a blank placeholder.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
