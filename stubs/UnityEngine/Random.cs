// Stand-in for the engine's Random: seeded pseudo-random numbers (reseeded by Host.Reset for repeatable runs).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new();

        internal static void Seed(int seed) => _random = new System.Random(seed);

        // Both ends can come out.
        public static float Range(float min_inclusive, float max_inclusive) =>
            min_inclusive + (float)(_random.Next(0, (1 << 24) + 1) / (double)(1 << 24)) * (max_inclusive - min_inclusive);

        public static int Range(int min_inclusive, int max_exclusive) =>
            max_exclusive <= min_inclusive ? min_inclusive : _random.Next(min_inclusive, max_exclusive);
    }
}
