// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: the data passed with a pointer event
// (the game only passes it through; the host makes one with the parameterless constructor).
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public PointerEventData()
        {
        }
    }
}
