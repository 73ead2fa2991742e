// Stand-in for Unity's UnityEngine.UI.Text: keeps the string it shows; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string mText = "";

        public virtual string text
        {
            get { return mText; }
            set { mText = value ?? ""; }
        }
    }
}
