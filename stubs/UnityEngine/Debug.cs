// Stand-in for the engine's Debug: logs go to the console and to Host.Logs / Host.Errors.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.Record(message?.ToString() ?? "Null", false);
        public static void Log(object message, Object context) => Log(message);
        public static void LogError(object message) => Host.Record(message?.ToString() ?? "Null", true);
        public static void LogError(object message, Object context) => LogError(message);

        // Nothing is drawn: there is no screen.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}
