// Stand-in for the engine's SceneManager: a scene is a builder registered with Host.RegisterScene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> Builders = new();

        // Destroys every world root not kept by DontDestroyOnLoad, then builds the scene.
        public static void LoadScene(string scene_name)
        {
            if (!Builders.TryGetValue(scene_name, out Action builder))
            {
                Debug.LogError($"Scene '{scene_name}' couldn't be loaded: it is not registered.");
                return;
            }
            foreach (GameObject root in World.Roots.ToArray())
                if (!root.IsPrefabRoot && !root.KeepOnLoad)
                    World.DestroyNow(root);
            World.Build(builder);
        }
    }
}
