// Stand-in for Unity's UnityEngine.RuntimeAnimatorController: the clips of an animator controller
// (set by the scene that creates it).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }
}
