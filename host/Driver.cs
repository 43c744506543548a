using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    // The public way for tests to start the "Game" scene with the program's own scene code, step frames and feed input.
    public static class Driver
    {
        public const float Frame = 1f / 40;

        // A fresh engine on a phone's screen (or the size given), then the "Game" scene as the program loads it (behind the
        // demo check, which only the "Loading" scene holds).
        public static void StartGame(bool newGame = true, int width = 720, int height = 1280)
        {
            EngineHost.Reset();
            Screen.SetResolution(width, height, false);
            if (newGame)
                PlayerPrefs.DeleteAll();
            Scenes.Install();
            SceneManager.LoadScene("Game");
            Run(Frame);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += Frame)
                EngineHost.Step(Frame);
        }

        // "A/B" finds B under A, where a name stands more than once in the scene; the first match in scene order.
        public static GameObject Find(string path)
        {
            var found = GameObject.Find("Canvas");
            foreach (var name in path.Split('/'))
                found = Array.Find(found.GetComponentsInChildren<Transform>(true), t => t.name == name)?.gameObject;
            return found;
        }

        public static string Text(string name) => Find(name).GetComponent<Text>().text;

        // A click reaches a button only when it is shown and interactable (its CanvasGroups too), as on a screen.
        public static bool Click(string name)
        {
            var button = Find(name).GetComponent<Button>();
            if (!button.gameObject.activeInHierarchy || !button.IsInteractable())
                return false;
            button.onClick.Invoke();
            Run(Frame);
            return true;
        }

        public static void Tap(Vector2 position)
        {
            Input.SetTouches(new Touch { fingerId = 0, position = position, phase = TouchPhase.Began, tapCount = 1 });
            EngineHost.Step(Frame);
            Input.SetTouches(new Touch { fingerId = 0, position = position, phase = TouchPhase.Ended, tapCount = 1 });
            EngineHost.Step(Frame);
            Input.SetTouches();
            EngineHost.Step(Frame);
        }

        // A one-finger drag: began, moved for a few frames, ended.
        public static void Swipe(Vector2 from, Vector2 to)
        {
            Input.SetTouches(new Touch { fingerId = 0, position = from, phase = TouchPhase.Began });
            EngineHost.Step(Frame);
            for (int i = 1; i <= 4; i++)
            {
                Input.SetTouches(new Touch { fingerId = 0, position = Vector3.Lerp(from, to, i / 4f), phase = TouchPhase.Moved });
                EngineHost.Step(Frame);
            }
            Input.SetTouches(new Touch { fingerId = 0, position = to, phase = TouchPhase.Ended });
            EngineHost.Step(Frame);
            Input.SetTouches();
            Run(1);
        }

        public static void Key(KeyCode key)
        {
            Input.PressKey(key);
            EngineHost.Step(Frame);
        }
    }
}
