// Stand-in for spine-unity (Spine.Unity.SkeletonDataAsset): the skeleton data asset (no data here).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
    }
}
