// Builds the "Loading" scene that the Unity project's scene file held.
using UnityEngine;

namespace Host
{
    public static class LoadingScene
    {
        public static void Build()
        {
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioListener>();
            new GameObject("Demo").AddComponent<Demo>();
            new GameObject("RootLoading").AddComponent<RootLoading>();
            var music = new GameObject("MusicSingleton");
            music.AddComponent<AudioSource>();
            music.AddComponent<MusicSingleton>();
            new GameObject("PlayService").AddComponent<PlayService>();
            new GameObject("UI_NorneTro");
        }
    }
}
