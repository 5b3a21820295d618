// Stand-in for the engine's Debug: errors go to the console and to Host.Errors.
namespace UnityEngine
{
    public static class Debug
    {
        public static void LogError(object message) => Host.RecordError(message?.ToString() ?? "Null");
        public static void LogError(object message, Object context) => LogError(message);

        // Nothing is drawn: there is no screen.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}
