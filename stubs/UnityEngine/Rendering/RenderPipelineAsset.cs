// Stand-in for the render pipeline asset: a named quality preset, nothing is rendered.
namespace UnityEngine.Rendering
{
    public class RenderPipelineAsset : ScriptableObject
    {
        public RenderPipelineAsset(string name) { this.name = name; }
    }
}
