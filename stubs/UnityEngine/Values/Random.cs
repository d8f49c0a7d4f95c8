// Stand-in for the Unity engine (UnityEngine.Random): one process-wide seedable generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);
        // Integer range: max is exclusive; equal ends give min; reversed ends give a value in (max, min], as in Unity.
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive > minInclusive ? rng.Next(minInclusive, maxExclusive)
            : maxExclusive == minInclusive ? minInclusive : minInclusive - rng.Next(0, minInclusive - maxExclusive);
        // Float range: both ends inclusive.
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)(rng.Next(0, 16777217) / 16777216.0) * (maxInclusive - minInclusive);
    }
}
