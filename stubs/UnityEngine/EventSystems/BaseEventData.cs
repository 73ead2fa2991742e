// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData: the data passed with a UI event.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>The host makes these itself; there is no EventSystem to pass.</summary>
        public BaseEventData()
        {
        }
    }
}
