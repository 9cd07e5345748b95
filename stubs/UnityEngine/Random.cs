// Stand-in for the Unity engine: Random, backed by System.Random.
namespace UnityEngine
{
    // old Unity allowed `new Random()`; all members are static
    public sealed class Random
    {
        static System.Random rng = new System.Random();

        // int: max exclusive (min when max <= min); float: both ends inclusive
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;

        static float value => (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24));
    }
}
