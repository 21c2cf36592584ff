// Stand-in for the Unity engine, written from what the game's scripts call; not Unity's code.
// Built-in components, scene loading and UI. There is no speaker or screen: a sound that plays writes a line.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// velocity is a field here, so its x or y can be set alone; in Unity it is a property, and a
    /// changed copy must be assigned back whole.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    // A box around its object
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Touches(Collider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return Math.Abs(a.x - b.x) <= (size.x + other.size.x) / 2 + 0.001f
                && Math.Abs(a.y - b.y) <= (size.y + other.size.y) / 2 + 0.001f;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine(gameObject.name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class SpriteRenderer : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        internal static string next;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        // Loads at the end of the frame
        public static void LoadScene(string sceneName)
        {
            next = sceneName;
        }

        // Host side: what builds the scene of that name, as Unity's scene file would
        public static void AddScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}
