// Stand-in for Unity's UnityEngine.EventSystems.IEventSystemHandler: the base of the UI event handler
// interfaces. There is no EventSystem and no raycasting: the host delivers pointer events by calling
// the handler methods itself.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
