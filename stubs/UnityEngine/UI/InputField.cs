// Stand-in for Unity's UnityEngine.UI.InputField: keeps its text. The host types by setting text and
// ends the edit by invoking onEndEdit with it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string mText = "";
        private SubmitEvent mOnEndEdit = new SubmitEvent();

        public string text
        {
            get { return mText; }
            set { mText = value ?? ""; }
        }

        public SubmitEvent onEndEdit
        {
            get { return mOnEndEdit; }
            set { mOnEndEdit = value; }
        }
    }
}
