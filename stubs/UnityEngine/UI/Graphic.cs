// Stand-in for UI graphics: a colour and whether EventSystem.RaycastAll may hit it; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class GraphicRaycaster : EventSystems.BaseRaycaster
    {
    }

    // There is no layout engine: rect positions and sizes are what the host sets.
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
