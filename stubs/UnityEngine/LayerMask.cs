// Stand-in for layer masks: layer names read from the project's ProjectSettings/TagManager.asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class LayerMask
    {
        private static List<string> _layers;

        public static int NameToLayer(string layerName)
        {
            if (_layers == null) _layers = ReadLayers();
            return _layers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }

        // The file is Unity's YAML: a "layers:" key followed by one "- Name" line per layer index.
        private static List<string> ReadLayers()
        {
            var layers = new List<string>();
            var path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
            // Without this file no layer name is known, so even "Default" gives -1. Unity always
            // knows its built-in layers.
            if (!File.Exists(path)) return layers;
            bool in_layers = false;
            foreach (var line in File.ReadLines(path))
            {
                var trimmed = line.Trim();
                if (trimmed == "layers:") { in_layers = true; continue; }
                if (!in_layers) continue;
                if (!trimmed.StartsWith("-")) break;
                var name = trimmed.Substring(1).Trim();
                layers.Add(name.Length == 0 ? null : name);
            }
            return layers;
        }
    }
}
