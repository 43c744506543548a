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
            // ScreenInfo after the default time: its Start tells the screen corrections that subscribe in their Start, and these
            // come before RootGame, whose Start hides the trophy notice (an inactive object's Start waits until it is shown).
            EngineHost.ExecutionOrder = new[] { typeof(ScreenCorrection), typeof(RootGame), typeof(MonoBehaviour), typeof(ScreenInfo) };
            EngineHost.SceneBuilder = name =>
            {
                Prefabs.Register();
                (name == "Loading" ? (Action)LoadingScene.Build : GameScene.Build)();
            };
        }
    }
}
