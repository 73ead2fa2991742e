// Stand-in for Unity's UnityEngine.UI.Toggle: keeps isOn; a click (delivered by the host through
// OnPointerClick) flips it when the toggle is active and interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        public bool isOn { get; set; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            isOn = !isOn;
        }
    }
}
