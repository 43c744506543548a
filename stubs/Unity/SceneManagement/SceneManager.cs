// Stand-in for UnityEngine.SceneManagement (Unity engine): Scene, LoadSceneMode and SceneManager over EngineHost.SceneBuilder.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly int handle;
        internal Scene(int handle, string name, int buildIndex) { this.handle = handle; this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => EngineHost.active;

        // The load happens at the end of the frame (or at the start of the next EngineHost.Step when called between frames).
        public static void LoadScene(string sceneName) => EngineHost.RequestLoad(sceneName);
        public static void LoadScene(int sceneBuildIndex) => EngineHost.RequestLoad(EngineHost.BuildScenes[sceneBuildIndex]);
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.RequestLoad(sceneName);

        internal static void RaiseLoaded(Scene scene)
        {
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try { handler(scene, LoadSceneMode.Single); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void Clear() => sceneLoaded = null;
    }
}
