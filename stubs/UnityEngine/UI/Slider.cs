// Stand-in for Unity's UnityEngine.UI.Slider: keeps a value clamped between 0 and maxValue.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float mMaxValue = 1f;
        private float mValue;

        public float maxValue
        {
            get { return mMaxValue; }
            set
            {
                mMaxValue = value;
                mValue = Mathf.Clamp(mValue, 0f, mMaxValue);
            }
        }

        /// <summary>Clamped to [0, maxValue], as in Unity.</summary>
        public float value
        {
            get { return mValue; }
            set { mValue = Mathf.Clamp(value, 0f, mMaxValue); }
        }
    }
}
