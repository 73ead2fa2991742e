// Stand-in for Unity's UnityEngine.RectTransform: a UI Transform with a size; anchoredPosition is kept
// as the x and y of localPosition (anchors and pivot are not modelled). Created with
// new GameObject(name, typeof(RectTransform)) or AddComponent<RectTransform>().
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public RectTransform()
        {
        }

        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        internal override void CopyLocalFrom(Transform other)
        {
            base.CopyLocalFrom(other);
            RectTransform rect = other as RectTransform;
            if (rect != null)
            {
                sizeDelta = rect.sizeDelta;
            }
        }
    }
}
