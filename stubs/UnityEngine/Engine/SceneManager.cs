// Stand-in for Unity's SceneManager: LoadScene, at the end of the frame, destroys the current scene's roots (except
// DontDestroyOnLoad ones) and asks the host to build the named scene through sceneBuilder.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string active = "", pending;
        /// <summary>Set by the host: builds the root objects of the named scene.</summary>
        public static Action<string> sceneBuilder;

        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (var go in EngineCore.roots.Where(r => !r.dontDestroy).ToList()) EngineCore.DestroyNow(go);
            active = name;
            if (sceneBuilder == null) Debug.LogError("No scene builder for scene " + name);
            else sceneBuilder(name);
        }
    }
}
