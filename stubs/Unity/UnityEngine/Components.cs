// Stand-in for UnityEngine.AudioSource, AudioListener, Camera, Canvas, CanvasGroup, Collider and Collision (Unity engine).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool paused;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool ignoreListenerVolume { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        // The clips played as one-shots, newest last (not Unity's: for tests to read).
        public List<AudioClip> OneShots { get; } = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => OneShots.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => OneShots.Add(clip);
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main =>
            EngineHost.LiveObjects().Where(g => g.tag == "MainCamera").SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        public RenderTexture targetTexture { get; set; }
        public void Render() { }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    public class Collider : Component { }

    public class Collision { }
}
