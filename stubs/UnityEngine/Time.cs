// Stand-in for the engine's Time: game time advanced by Host.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double Now;

        public static float time => (float)Now;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }
}
