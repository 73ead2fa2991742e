// Stand-in for Unity's UnityEngine.RenderSettings: keeps the fog settings the game writes; nothing is rendered.
namespace UnityEngine
{
    public static class RenderSettings
    {
        static RenderSettings()
        {
            Reset();
        }

        public static bool fog { get; set; }

        public static Color fogColor { get; set; }

        public static float fogDensity { get; set; }

        public static float fogStartDistance { get; set; }

        public static float fogEndDistance { get; set; }

        public static FogMode fogMode { get; set; }

        /// <summary>
        /// Fixed defaults here; in Unity these values come from the active scene's lighting
        /// settings.
        /// </summary>
        internal static void Reset()
        {
            fog = false;
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogDensity = 0.01f;
            fogStartDistance = 0f;
            fogEndDistance = 300f;
            fogMode = FogMode.ExponentialSquared;
        }
    }
}
