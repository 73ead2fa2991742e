// Stand-in for Unity's UnityEngine.UI.Selectable: the base of the controls, with the interactable flag.
namespace UnityEngine.UI
{
    public class Selectable : EventSystems.UIBehaviour
    {
        private bool mInteractable = true;

        public bool interactable
        {
            get { return mInteractable; }
            set { mInteractable = value; }
        }

        /// <summary>
        /// False when the control or any CanvasGroup on it or above it is not interactable, as in
        /// Unity (so a click the host delivers to a closed panel does nothing).
        /// </summary>
        public virtual bool IsInteractable()
        {
            if (!mInteractable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
