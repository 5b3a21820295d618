// Stand-in for the engine's QualitySettings: the current level and the pipeline asset kept per level.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class QualitySettings
    {
        private static readonly Dictionary<int, RenderPipelineAsset> _pipelines = new();
        private static int _level;

        public static void SetQualityLevel(int index) => _level = index;
        public static int GetQualityLevel() => _level;

        public static RenderPipelineAsset renderPipeline
        {
            get => _pipelines.TryGetValue(_level, out RenderPipelineAsset asset) ? asset : null;
            set => _pipelines[_level] = value;
        }

        /// <summary>
        /// Unlike Unity's public class, this stub has an internal reset that drops every level's
        /// asset and returns to level 0.
        /// </summary>
        internal static void Reset()
        {
            _pipelines.Clear();
            _level = 0;
        }
    }
}
