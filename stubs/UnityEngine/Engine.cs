// Stand-in for the Unity engine, written from what the game's scripts call; not Unity's code.
// Engine is the host's side: the scene's objects, plain 2D physics and the frame loop that Unity runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        private static readonly HashSet<Component> started = new HashSet<Component>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Empties the scene, kept objects too, and starts the clock again
        public static void Reset(string sceneName)
        {
            objects.Clear();
            destroyed.Clear();
            started.Clear();
            touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.Reset();
            SceneManager.next = null;
            SceneManager.active = sceneName;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            // Awake then Start for each new script, and for those that their Start makes
            List<MonoBehaviour> fresh;
            // Unity calls Awake when an object is made or loaded and Start just before a script's
            // first Update. This stub runs both together at the start of the next Frame, with
            // Awake for every new script first.
            while ((fresh = Components<MonoBehaviour>().Where(s => !started.Contains(s)).ToList()).Count > 0)
            {
                started.UnionWith(fresh);
                fresh.ForEach(s => Send(s, "Awake"));
                fresh.ForEach(s => Send(s, "Start"));
            }
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                // Unity runs FixedUpdate zero or more times a frame on its own fixed step. Here it
                // runs exactly once a frame, before Update, and is skipped at timeScale 0.
                SendEnabled("FixedUpdate");
                Physics();
            }
            SendEnabled("Update");
            Input.EndFrame();
            foreach (GameObject obj in destroyed)
            {
                Remove(obj);
            }
            destroyed.Clear();
            if (SceneManager.next != null)
            {
                string sceneName = SceneManager.next;
                SceneManager.next = null;
                objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(Remove);
                SceneManager.active = sceneName;
                if (SceneManager.scenes.TryGetValue(sceneName, out Action build))
                {
                    build();
                }
            }
        }

        internal static List<GameObject> Active()
        {
            return objects.Where(o => o.activeInHierarchy).ToList();
        }

        private static List<T> Components<T>()
        {
            return Active().SelectMany(o => o.components.OfType<T>()).ToList();
        }

        private static void Remove(GameObject obj)
        {
            obj.transform.children.ToList().ForEach(child => Remove(child.gameObject));
            obj.transform.parent = null;
            objects.Remove(obj);
            started.ExceptWith(obj.components);
            touching.RemoveWhere(p => p.Item1.gameObject == obj || p.Item2.gameObject == obj);
        }

        private static void SendEnabled(string message)
        {
            foreach (MonoBehaviour script in Components<MonoBehaviour>().Where(s => s.enabled))
            {
                Send(script, message);
            }
        }

        // Messages are found by name, private or public, as Unity does
        private static void Send(MonoBehaviour script, string message, params object[] args)
        {
            (Type, string) key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = messages[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static void SendAll(Collider2D to, string message, Collider2D other)
        {
            foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>())
            {
                Send(script, message, other);
            }
        }

        // Gravity moves the bodies; a falling body stops on top of a solid collider that has no body
        private static void Physics()
        {
            List<Collider2D> colliders = Components<Collider2D>();
            List<Collider2D> solids = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (Rigidbody2D body in Components<Rigidbody2D>())
            {
                Collider2D own = body.GetComponent<Collider2D>();
                Vector2 half = own == null ? new Vector2(0, 0) : own.size * 0.5f;
                float bottom = body.transform.position.y - half.y;
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
                Vector3 position = body.transform.position;
                foreach (Collider2D solid in solids)
                {
                    float top = solid.transform.position.y + solid.size.y / 2;
                    if (body.velocity.y < 0 && bottom >= top - 0.001f && position.y - half.y < top
                        && Math.Abs(position.x - solid.transform.position.x) < solid.size.x / 2 + half.x)
                    {
                        body.transform.position = new Vector3(position.x, top + half.y, position.z);
                        body.velocity.y = 0;
                    }
                }
            }
            // Colliders of two objects that start or stop touching
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Touches(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            // Unity sends OnTriggerEnter2D and OnTriggerExit2D only when one collider of the pair
            // is a trigger and one has a Rigidbody2D. Here any two touching colliders of different
            // objects get them, solid ones too.
            foreach ((Collider2D a, Collider2D b) in now.Except(touching))
            {
                SendAll(a, "OnTriggerEnter2D", b);
                SendAll(b, "OnTriggerEnter2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in touching.Except(now))
            {
                SendAll(a, "OnTriggerExit2D", b);
                SendAll(b, "OnTriggerExit2D", a);
            }
            touching = now;
        }
    }
}
