// Stand-in for the Unity engine (written for this project, not Unity's code): the current scene's
// objects, the frame loop, messages found by reflection, coroutines, the box physics step and scene
// loads. The host builds the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builds the named scene's objects; set by the host. A scene it does not know stays empty.</summary>
        public static Action<string> BuildScene = name => { };
        /// <summary>Where what a person would see goes (the store link that OpenURL opens).</summary>
        public static TextWriter Out = Console.Out;
        public static string SceneName { get; private set; } = "";
        public static IReadOnlyList<GameObject> Objects => objects;

        internal static readonly List<string> sceneNames = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static string pendingScene;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double clock;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public double wakeAt;
            public int ranInFrame;
            public bool done;
        }

        /// <summary>A new run: no scene, no prefs, no input, time running, the screen 800x480 on a phone.</summary>
        public static void Reset()
        {
            Clear();
            sceneNames.Clear();
            SceneName = "";
            pendingScene = null;
            PlayerPrefs.values.Clear();
            Input.Reset();
            Time.timeScale = 1;
            Screen.width = 800;
            Screen.height = 480;
            Application.platform = RuntimePlatform.Android;
            AudioListener.volume = 1;
        }

        static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            touching.Clear();
            GUI.drawn.Clear();
        }

        /// <summary>Every object goes, then the host builds the named scene.</summary>
        public static void Load(string name)
        {
            Clear();
            Time.timeSinceLevelLoad = 0;
            SceneName = name;
            if (!sceneNames.Contains(name)) sceneNames.Add(name);
            BuildScene(name);
        }

        public static void Frame()
        {
            frame++;
            foreach (var b in behaviours.ToArray())
                if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Send(b, "Awake"); }
            foreach (var b in behaviours.ToArray())
                if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
            Time.timeSinceLevelLoad += Time.deltaTime;
            clock += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                StepPhysics();
            }
            SendAll("Update");
            ResumeRoutines();
            SendAll("LateUpdate");
            GUI.drawn.Clear();
            foreach (var b in Running())
            {
                GUI.angle = 0;
                Send(b, "OnGUI");
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            Input.EndFrame();
        }

        /// <summary>Started behaviours, each checked for being active as it comes up.</summary>
        static IEnumerable<MonoBehaviour> Running() =>
            behaviours.ToArray().Where(b => b.started && b.gameObject.activeInHierarchy);

        static void SendAll(string message)
        {
            foreach (var b in Running()) Send(b, message);
        }

        /// <summary>The behaviour's method of that name, whatever its access, or null; looked up once per type.</summary>
        static MethodInfo Method(MonoBehaviour target, string name)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        static void Send(MonoBehaviour target, string message, params object[] args)
        {
            var method = Method(target, message);
            if (method == null) return;
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        static void SendToObject(GameObject target, string message, object arg)
        {
            if (!target.activeInHierarchy) return;
            foreach (var b in target.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, arg);
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name)
        {
            var body = (IEnumerator)Method(owner, name).Invoke(owner, BindingFlags.DoNotWrapExceptions, null, null, null);
            var routine = new Routine { owner = owner, name = name, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (var r in routines)
                if (r.owner == owner && r.name == name) r.done = true;
        }

        /// <summary>Runs to the next yield: null or a number waits a frame, WaitForSeconds its scaled time.</summary>
        static void Advance(Routine routine)
        {
            routine.ranInFrame = frame;
            if (!routine.body.MoveNext()) routine.done = true;
            else routine.wakeAt = clock + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        static void ResumeRoutines()
        {
            foreach (var r in routines.ToArray())
            {
                if (!r.done && !r.owner.gameObject.activeInHierarchy) r.done = true;
                if (!r.done && r.ranInFrame < frame && clock >= r.wakeAt - 1e-6) Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        internal static IEnumerable<Collider> ActiveColliders() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToArray();

        static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

        /// <summary>
        /// Pairs that start to overlap, one side's object holding a Rigidbody, get OnTriggerEnter when
        /// either is a trigger, else OnCollisionEnter, both ways; a trigger pair that parts gets
        /// OnTriggerExit. Boxes in one object tree never touch.
        /// </summary>
        static void StepPhysics()
        {
            var colliders = ActiveColliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Root(a.transform) == Root(b.transform) || !a.Overlaps(b)) continue;
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    now.Add((a, b));
                    if (touching.ContainsKey((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    touching[(a, b)] = trigger;
                    if (trigger)
                    {
                        SendToObject(a.gameObject, "OnTriggerEnter", b);
                        SendToObject(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendToObject(a.gameObject, "OnCollisionEnter", new Collision(b));
                        SendToObject(b.gameObject, "OnCollisionEnter", new Collision(a));
                    }
                }
            foreach (var (pair, trigger) in touching.ToArray())
            {
                if (now.Contains(pair)) continue;
                touching.Remove(pair);
                if (!trigger) continue;
                SendToObject(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
                SendToObject(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
            }
        }
    }
}
