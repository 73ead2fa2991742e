// Stand-in for Unity's UnityEngine.EventSystems.IPointerUpHandler (the host calls it; see IEventSystemHandler).
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
