// Stand-in for Unity's UnityEngine.SystemInfo: the device type the host set (EngineHost.DeviceType).
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static DeviceType deviceType
        {
            get { return EngineHost.DeviceType; }
        }
    }
}
