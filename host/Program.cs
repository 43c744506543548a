using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    // The engine's part: builds the first scene, runs frames paced at Application.targetFrameRate, and ends when the game quits.
    public static class Program
    {
        public static void Main()
        {
            Scenes.Install();
            SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene loaded: " + scene.name);
            SceneManager.LoadScene("Loading");
            while (!EngineHost.QuitRequested)
            {
                float frame = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 40);
                EngineHost.Step(frame);
                Thread.Sleep(TimeSpan.FromSeconds(frame));
            }
            Console.WriteLine("The game quit. IsDemoExpired = " + PlayerPrefs.GetInt("IsDemoExpired", 0));
        }
    }
}
