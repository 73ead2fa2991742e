// Stand-in for spine-unity (Spine.Unity.SkeletonRenderer): owns the skeleton, created in Awake; draws nothing.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public Skeleton skeleton;

        private void Awake()
        {
            skeleton = new Skeleton();
        }
    }
}
