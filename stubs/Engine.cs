// Stand-in for the game engine's player loop: the scene's objects, frames, coroutines, collisions
// and scene loads. The host registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        public static bool quit;
        internal static string nextScene;
        static double time;
        static int frame;
        static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
        static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
            public int frame;
            public bool done;
        }

        // A prefab: an object outside the scene, to be cloned.
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            prefab.inScene = false;
            return prefab;
        }

        // Destroys every object of the current scene and builds the one registered under that name.
        public static void Load(string name)
        {
            foreach (GameObject g in objects)
            {
                g.inScene = false;
                g.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            contacts.Clear();
            awoken.Clear();
            started.Clear();
            scene = name;
            scenes[name]();
        }

        public static void RunFrame()
        {
            frame++;
            time += Time.deltaTime;
            // Objects made during this frame start on the next one.
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
                if (g.activeSelf)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour b)
                            live.Add(b);
            foreach (MonoBehaviour b in live)
                if (b.gameObject.activeSelf && b.gameObject.inScene && started.Add(b) && Call(b, "Start") is IEnumerator start)
                    StartCoroutine(b, start);
            Collide();
            foreach (MonoBehaviour b in live)
                if (b.gameObject.activeSelf && b.gameObject.inScene)
                    Call(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (!r.done && r.frame < frame && time + 1e-6 >= r.at)
                    Step(r);
            routines.RemoveAll(r => r.done);
            foreach ((GameObject obj, double at) d in doomed.ToArray())
                if (time + 1e-6 >= d.at)
                {
                    doomed.Remove(d);
                    Stop(d.obj);
                    d.obj.inScene = false;
                    d.obj.destroyed = true;
                    objects.Remove(d.obj);
                }
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                Load(name);
            }
        }

        // Each pair of active colliders that begins to overlap gets one call on every behaviour of both.
        static void Collide()
        {
            // Collisions here are only circle overlaps, checked once a frame before Update, and
            // need no Rigidbody2D. In Unity, a collision message needs a 2D rigid body on at least
            // one of the two objects.
            List<CircleCollider2D> colliders = new List<CircleCollider2D>();
            foreach (GameObject g in objects)
            {
                CircleCollider2D c = g.activeSelf ? g.GetComponent<CircleCollider2D>() : null;
                if (c != null)
                    colliders.Add(c);
            }
            HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
            List<(GameObject, GameObject)> begun = new List<(GameObject, GameObject)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector3 a = colliders[i].transform.position, b = colliders[j].transform.position;
                    float reach = colliders[i].radius + colliders[j].radius;
                    if ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) >= reach * reach)
                        continue;
                    (GameObject, GameObject) pair = (colliders[i].gameObject, colliders[j].gameObject);
                    touching.Add(pair);
                    if (!contacts.Contains(pair))
                        begun.Add(pair);
                }
            contacts = touching;
            foreach ((GameObject a, GameObject b) in begun)
            {
                Hit(a, b);
                Hit(b, a);
            }
        }

        static void Hit(GameObject self, GameObject other)
        {
            foreach (Component c in self.components.ToArray())
                if (c is MonoBehaviour b && self.activeSelf && other.activeSelf)
                    Call(b, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        }

        static object Call(MonoBehaviour b, string name, params object[] args)
        {
            if (!messages.TryGetValue((b.GetType(), name), out MethodInfo m))
                messages[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Awake runs when the object is first active in the scene.
        internal static void Awake(GameObject g)
        {
            if (!g.activeSelf || !g.inScene)
                return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && awoken.Add(b))
                    Call(b, "Awake");
        }

        // A deactivated or destroyed object's coroutines stop.
        internal static void Stop(GameObject g)
        {
            foreach (Routine r in routines)
                if (r.owner.gameObject == g)
                    r.done = true;
        }

        internal static void Destroy(GameObject g, float t)
        {
            doomed.Add((g, time + t));
        }

        // Runs at once up to the first yield; WaitForSeconds waits in game time, any other yield a frame.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            // The stub starts a routine even when its object is inactive, whereas Unity refuses
            // such a coroutine and logs an error.
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            if (!r.body.MoveNext())
                r.done = true;
            else
                r.at = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is swapped at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }
    }
}
