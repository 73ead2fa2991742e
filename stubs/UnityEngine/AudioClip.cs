// Stand-in for Unity's UnityEngine.AudioClip: a sound; a blank placeholder (nothing is played).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
