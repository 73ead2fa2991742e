/*
 * At start, finds the named slot on this object's skeleton and sets its attachment to the one
 * looked up by path in the chosen skeleton data asset.
 */
using UnityEngine;
using Spine.Unity;

public class Chimera : MonoBehaviour {
	public SkeletonDataAsset skeletonDataSource;

	[SpineAttachment(dataField:"skeletonDataSource")]
	public string attachmentPath;

	[SpineSlot]
	public string targetSlot;

	void Start () {
		var skeletonRenderer = GetComponent<SkeletonRenderer>();
		var skeleton = skeletonRenderer.skeleton;
		skeleton.FindSlot(targetSlot).Attachment = SpineAttachment.GetAttachment(attachmentPath, skeletonDataSource);
	}
}
