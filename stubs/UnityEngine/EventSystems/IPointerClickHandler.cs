// Stand-in for Unity's UnityEngine.EventSystems.IPointerClickHandler (the host calls it; see IEventSystemHandler).
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
