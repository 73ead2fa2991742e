// Stand-in for Unity's UnityEngine.Random: a seedable pseudo-random source with Unity's ranges.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random mRandom = new System.Random();

        /// <summary>Restarts the sequence from seed (tests use it for repeatable runs).</summary>
        public static void InitState(int seed)
        {
            mRandom = new System.Random(seed);
        }

        /// <summary>A float in [0, 1].</summary>
        public static float value
        {
            get { return (float)mRandom.NextDouble(); }
        }

        /// <summary>A float between min and max, both inclusive.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>An int in [min, max): max is excluded; min when they are equal; (max, min] when min &gt; max.</summary>
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return mRandom.Next(min, max);
            }
            if (min > max)
            {
                return mRandom.Next(max + 1, min + 1);
            }
            return min;
        }
    }
}
