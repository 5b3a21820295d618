// Stand-in for visual effect graphs: keeps the vectors and events it was sent; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        private readonly Dictionary<int, Vector3> _vectors = new();

        public int SentEventCount { get; private set; }
        public int LastEventId { get; private set; }

        public void SetVector3(int nameID, Vector3 value) => _vectors[nameID] = value;

        public Vector3 GetVector3(int nameID) => _vectors.TryGetValue(nameID, out var value) ? value : default;

        public void SendEvent(int eventNameID)
        {
            SentEventCount++;
            LastEventId = eventNameID;
        }
    }
}
