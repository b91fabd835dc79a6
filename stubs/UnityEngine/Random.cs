// Stand-in for UnityEngine.Random: random numbers from one System.Random with a fixed seed, so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);

        // 0..1, both ends included.
        public static float value { get { return rng.Next(16777217) / 16777216f; } }

        // min..max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min..max with max left out; min when the two are equal.
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return min + rng.Next(max - min);
            }
            if (min == max)
            {
                return min;
            }
            return min - rng.Next(min - max);
        }
    }
}
