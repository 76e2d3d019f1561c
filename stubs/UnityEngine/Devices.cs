// Stand-in for the Unity engine: not Unity, only the members the game's scripts call.
// Colliders, devices that only say what they did, blank sprites, UI parts and scene loading.
using System;

namespace UnityEngine
{
    // A circle of this radius around the object's position.
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine("[audio] " + name + " plays");
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Console.WriteLine("[animator] " + this.name + " " + name);
    }

    // A blank placeholder: only its name.
    public class Sprite : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame, as in Unity.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
