// Stand-in for Unity's UnityEngine.UI.Slider: keeps a value clamped between minValue and maxValue.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float mMinValue;
        private float mMaxValue = 1f;
        private float mValue;

        public float minValue
        {
            get { return mMinValue; }
            set
            {
                mMinValue = value;
                mValue = Mathf.Clamp(mValue, mMinValue, mMaxValue);
            }
        }

        public float maxValue
        {
            get { return mMaxValue; }
            set
            {
                mMaxValue = value;
                mValue = Mathf.Clamp(mValue, mMinValue, mMaxValue);
            }
        }

        /// <summary>Clamped to [minValue, maxValue], as in Unity.</summary>
        public float value
        {
            get { return mValue; }
            set { mValue = Mathf.Clamp(value, mMinValue, mMaxValue); }
        }
    }
}
