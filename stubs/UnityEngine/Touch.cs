// Stand-in for Unity's UnityEngine.Touch: one finger on the screen (the host fills it for Input.SetTouches).
namespace UnityEngine
{
    public struct Touch
    {
        /// <summary>Screen position in pixels.</summary>
        public Vector2 position { get; set; }

        /// <summary>Movement since the last frame, in pixels.</summary>
        public Vector2 deltaPosition { get; set; }
    }
}
