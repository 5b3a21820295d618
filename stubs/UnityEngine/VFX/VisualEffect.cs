// Stand-in for visual effect graphs: takes the vectors and events it is sent; nothing is drawn.
namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        public void SetVector3(int nameID, Vector3 value) { }

        public void SendEvent(int eventNameID) { }
    }
}
