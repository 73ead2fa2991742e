// Stand-in for Unity's UnityEngine.EventSystems.IPointerDownHandler (the host calls it; see IEventSystemHandler).
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
