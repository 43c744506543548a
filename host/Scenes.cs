// Wires the host's scenes into the engine stand-in, as Unity's build settings and script execution order did.
using System;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static void Install()
        {
            EngineHost.BuildScenes = new[] { "Loading", "Game" };
            // The screen corrections subscribe in their Start before RootGame's hides the trophy notice; ScreenInfo's tells them.
            EngineHost.ExecutionOrder = new[] { typeof(ScreenCorrection), typeof(RootGame), typeof(MonoBehaviour), typeof(ScreenInfo) };
            EngineHost.SceneBuilder = name =>
            {
                Prefabs.Register();
                (name == "Loading" ? (Action)LoadingScene.Build : GameScene.Build)();
            };
        }
    }
}
