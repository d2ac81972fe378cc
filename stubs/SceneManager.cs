// Stand-in for the engine's UnityEngine.SceneManagement.SceneManager: LoadScene takes effect at the end
// of the frame; every object not kept by DontDestroyOnLoad goes and the scene is built by the builder
// that the start registered under its name (a name with no builder leaves an empty scene).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string pending;
        private static Scene active;

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void Reset()
        {
            pending = null;
            active = default;
        }

        internal static void EndOfFrame()
        {
            if (pending == null) return;
            active = new Scene { name = pending };
            pending = null;
            foreach (GameObject o in Engine.objects.Where(o => o.parent == null && !o.kept).ToList()) o.Remove();
            Engine.touching.Clear();
            Engine.quiet = true;
            if (builders.TryGetValue(active.name, out Action build)) build();
            Engine.quiet = false;
            Engine.Log($"scene {active.name} loaded");
        }
    }
}
