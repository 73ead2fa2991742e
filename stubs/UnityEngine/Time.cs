// Stand-in for Unity's UnityEngine.Time: the frame clock. Each EngineHost.Frame advances time by
// EngineHost.FixedStep * timeScale (deltaTime) and the unscaled clock by FixedStep.
namespace UnityEngine
{
    public static class Time
    {
        internal static double mTime;
        internal static double mUnscaledTime;
        internal static float mDeltaTime;
        internal static float mUnscaledDeltaTime;
        internal static int mFrameCount;
        private static float mTimeScale = 1f;

        /// <summary>Scaled seconds since the start.</summary>
        public static float time
        {
            get { return (float)mTime; }
        }

        /// <summary>Scaled seconds of the current frame.</summary>
        public static float deltaTime
        {
            get { return mDeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return mUnscaledDeltaTime; }
        }

        /// <summary>Unscaled seconds since the start (the frame clock, not the wall clock).</summary>
        public static float realtimeSinceStartup
        {
            get { return (float)mUnscaledTime; }
        }

        public static float timeScale
        {
            get { return mTimeScale; }
            set { mTimeScale = value; }
        }

        /// <summary>One fixed step per frame here, so this is EngineHost.FixedStep.</summary>
        public static float fixedDeltaTime
        {
            get { return EngineHost.FixedStep; }
        }

        internal static void Advance(float step)
        {
            mFrameCount++;
            mUnscaledDeltaTime = step;
            mUnscaledTime += step;
            mDeltaTime = step * mTimeScale;
            mTime += mDeltaTime;
        }

        internal static void Reset()
        {
            mTime = 0;
            mUnscaledTime = 0;
            mDeltaTime = 0f;
            mUnscaledDeltaTime = 0f;
            mFrameCount = 0;
            mTimeScale = 1f;
        }
    }
}
