// Stand-in for Unity's UnityEngine.UI.Graphic: a UI element that keeps its colour; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color mColor = Color.white;

        public virtual Color color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        /// <summary>The object's transform as a RectTransform (null when the object has a plain Transform).</summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
