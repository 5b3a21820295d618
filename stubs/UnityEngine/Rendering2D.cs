// Stand-in for rendering assets and renderers (sprites, materials, lines, canvases, immediate GUI): they only keep state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
        /// <summary>
        /// Copies only the name here, while Unity's copy constructor also copies the shader and its
        /// property values.
        /// </summary>
        public Material(Material source) : this(source.name) { }
    }

    public static class Shader
    {
        private static readonly Dictionary<string, int> _ids = new();

        public static int PropertyToID(string name)
        {
            if (!_ids.TryGetValue(name, out int id)) _ids[name] = id = _ids.Count + 1;
            return id;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class LineRenderer : Component
    {
        public int positionCount;
        public Material material;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
    }

    public class GUISkin
    {
        public GUIStyle button = new();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new();
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}
