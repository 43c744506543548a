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
            EngineHost.ExecutionOrder = new[] { typeof(RootGame) };
            EngineHost.SceneBuilder = name =>
            {
                Prefabs.Register();
                (name == "Loading" ? (Action)LoadingScene.Build : GameScene.Build)();
            };
        }
    }
}
