// Stand-in for the Unity engine: not Unity, only its frame loop, which the host program and the
// tests drive. No physics and no rendering: colliders are circles and nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        // The scene builders by build index, each returning the scene's root objects.
        public static readonly Dictionary<int, Func<GameObject[]>> Scenes = new Dictionary<int, Func<GameObject[]>>();

        internal static int frame;
        internal static int? pendingScene;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // The live objects that are active, with their parents.
        public static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy).ToList();

        // Replaces all objects by those of the scene at the build index.
        public static void Load(int index)
        {
            foreach (GameObject o in objects.ToArray()) Remove(o);
            doomed.Clear();
            touching.Clear();
            Spawn(Scenes[index]());
        }

        // One frame of 1/60 s with these keys held; pressed means they went down this frame.
        public static void Frame(bool press, params KeyCode[] keys)
        {
            held.Clear();
            held.UnionWith(keys);
            pressed.Clear();
            if (press) pressed.UnionWith(keys);

            foreach (MonoBehaviour b in Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                Call(b, "Update");
            }
            // A coroutine whose object is inactive is only held back here and resumes once the
            // object is active again, whereas Unity stops every coroutine of a deactivated object.
            foreach (Routine r in routines.ToArray())
                if (r.resumeAt <= Time.time && r.owner.gameObject.activeInHierarchy) Resume(r);
            Triggers();
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.time)
                {
                    doomed.Remove(d);
                    Remove(d.obj);
                }
            frame++;
            if (pendingScene is int index)
            {
                pendingScene = null;
                Load(index);
            }
        }

        // Brings objects alive with their children and calls Awake on their behaviours.
        internal static GameObject Spawn(params GameObject[] roots)
        {
            List<GameObject> born = roots.SelectMany(Tree).ToList();
            objects.AddRange(born);
            // An object spawned inactive never gets Awake in this stub, even when activated later,
            // whereas Unity runs Awake on its first activation.
            foreach (GameObject o in born.Where(o => o.activeInHierarchy)) Send(o, "Awake");
            return roots[0];
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.time + t));

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) =>
            Resume(new Routine { owner = owner, body = body });

        static IEnumerable<GameObject> Tree(GameObject o) =>
            new[] { o }.Concat(o.transform.children.SelectMany(c => Tree(c.gameObject)));

        static void Resume(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Log(e);
                return;
            }
            r.resumeAt = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
            routines.Add(r);
        }

        /// <summary>
        /// Any two overlapping circles get OnTriggerEnter2D here, once per new overlap; Unity sends
        /// it only when a collider is a trigger and one of the pair has a Rigidbody2D, and this
        /// stub sends no exit or stay messages.
        /// </summary>
        static void Triggers()
        {
            List<Collider2D> colliders = Live().Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    float reach = a.radius + b.radius;
                    if (d.x * d.x + d.y * d.y >= reach * reach) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        // Calls a message on every behaviour of the object.
        static void Send(GameObject o, string message, params object[] args)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Call(b, message, args);
        }

        static void Remove(Object obj)
        {
            if (obj == null) return;
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var root = (GameObject)obj;
            root.transform.parent = null;
            foreach (GameObject o in Tree(root).ToList())
            {
                o.destroyed = o.transform.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
            routines.RemoveAll(r => r.owner == null);
        }

        // Calls a script's message by reflection; as in Unity, an exception is logged and the frame goes on.
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        static void Log(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message);
    }
}
