// Stand-in for spine-unity (Spine.Unity.SpineAttachment / SpineSlot): inspector attributes, plus
// SpineAttachment.GetAttachment.
using System;
using UnityEngine;

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class SpineAttributeBase : PropertyAttribute
    {
        public string dataField = "";
    }

    public class SpineAttachment : SpineAttributeBase
    {
        public SpineAttachment(string dataField = "")
        {
            this.dataField = dataField;
        }

        /// <summary>
        /// The attachment named by attachmentPath (the data asset holds no attachments here).
        /// </summary>
        public static Attachment GetAttachment(string attachmentPath, SkeletonDataAsset skeletonDataAsset)
        {
            return new Attachment(attachmentPath);
        }
    }

    public class SpineSlot : SpineAttributeBase
    {
    }
}
