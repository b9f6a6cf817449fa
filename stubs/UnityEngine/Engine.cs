// Stand-in for the Unity engine: the frame loop, messages, coroutines, destroys, cloning, time, input and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's side of the engine: the start and the tests run frames through it.
    public static class Engine
    {
        public const float frameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<Object> toDestroy = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;

        public static int frameCount { get; private set; }
        internal static double scaledClock, unscaledClock;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public bool realtime;
            public int frame;
        }

        // Destroys every object, kept ones too, and starts time, input and scenes afresh.
        public static void Reset()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null).ToList())
                DestroyNow(o);
            toDestroy.Clear();
            toAwake.Clear();
            routines.Clear();
            frameCount = 0;
            scaledClock = unscaledClock = 0;
            Time.timeScale = 1;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Input.Reset();
            Physics.Reset();
            SceneManager.Reset();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        public static void Frame()
        {
            frameCount++;
            unscaledClock += frameTime;
            scaledClock += Time.deltaTime;
            Input.NextFrame();

            List<MonoBehaviour> starting;
            while ((starting = Live<MonoBehaviour>().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in starting)
                {
                    b.started = true;
                    Send(b, "Start");
                }

            // Physics steps once per frame, and not at all while timeScale is 0. Unity instead
            // runs its fixed update on its own timer, 0.02 s by default, zero or more times per
            // rendered frame.
            if (Time.timeScale > 0)
                Physics.Step();
            foreach (var b in Live<MonoBehaviour>().ToList())
                if (b.started) Send(b, "Update");
            RunCoroutines();
            foreach (var b in Live<MonoBehaviour>().ToList())
                if (b.started) Send(b, "LateUpdate");

            foreach (var o in toDestroy.ToList())
                DestroyNow(o);
            toDestroy.Clear();
            SceneManager.ApplyLoad();
        }

        // The enabled components of type T on the objects that run.
        public static IEnumerable<T> Live<T>() where T : Component =>
            objects.Where(o => o.live).SelectMany(o => o.components.OfType<T>()).Where(c => !(c is Behaviour b) || b.enabled);

        // Calls the message by name on a behaviour that still runs; like the engine, an exception is logged and play goes on.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (b.destroyed || !b.enabled || !b.gameObject.live)
                return;
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b == null) return;
            if (building) toAwake.Add(b);
            else Send(b, "Awake");
        }

        // Builds a scene's objects; their Awake runs once all of them exist.
        internal static void Build(Action build)
        {
            building = true;
            build();
            building = false;
            foreach (var b in toAwake.ToList())
                Send(b, "Awake");
            toAwake.Clear();
        }

        internal static void Unload()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                DestroyNow(o);
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
                toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                    DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                foreach (var c in go.components)
                    c.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        // A copy of the whole hierarchy: new components whose public fields (all fields, for the engine's own components)
        // are copied, with references into the copied hierarchy pointed at the copy.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;

            var pairs = new List<(Component from, Component to)>();
            foreach (var source in map.Keys.OfType<GameObject>().ToList())
                foreach (var c in source.components.Where(c => !(c is Transform)))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType());
                    ((GameObject)map[source]).Attach(n);
                    map[c] = n;
                    pairs.Add((c, n));
                }
            foreach (var (from, to) in pairs)
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    bool engineType = t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TMPro");
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Private fields of the game's own types stay at their defaults in the
                        // copy even when marked SerializeField, unlike Unity's Instantiate, which
                        // copies them.
                        if ((!f.IsPublic && !engineType) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        object value = f.GetValue(from);
                        // Only arrays are copied. Any other reference, such as a List, is shared
                        // by the original and the clone, whereas Unity's Instantiate gives the
                        // clone its own copy of a serialized list.
                        if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                        else if (value is Array a) value = a.Clone();
                        f.SetValue(to, value);
                    }
                }
            foreach (var (_, to) in pairs)
                Awake(to as MonoBehaviour);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // Runs the routine up to its first yield, as the engine does when it is started.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Advance(new Routine { owner = owner, body = body });

        static void Advance(Routine r)
        {
            if (!r.body.MoveNext())
                return;
            r.frame = frameCount;
            r.realtime = r.body.Current is WaitForSecondsRealtime;
            r.until = r.body.Current switch
            {
                WaitForSeconds w => scaledClock + w.seconds,
                WaitForSecondsRealtime w => unscaledClock + w.seconds,
                _ => double.MinValue
            };
            routines.Add(r);
        }

        static void RunCoroutines()
        {
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.live)
                    routines.Remove(r);
                else if (r.frame < frameCount && (r.realtime ? unscaledClock : scaledClock) >= r.until - 1e-6)
                {
                    routines.Remove(r);
                    Advance(r);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;

        /// <summary>
        /// Every frame lasts exactly 1/60 s times timeScale, whereas Unity measures the real
        /// duration of the previous frame.
        /// </summary>
        public static float deltaTime => Engine.frameTime * timeScale;

        public static float unscaledDeltaTime => Engine.frameTime;
    }

    public enum KeyCode { None, Space, F, O, R, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<(int frame, KeyCode key, bool press)> planned = new List<(int, KeyCode, bool)>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// Only the "Jump" button is known here, tied to Space, and any other name gives false.
        /// Unity reads buttons from its input settings and throws for a name not set up there.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);

        /// <summary>
        /// Returns the value last given to SetAxis, or 0 for an unknown name. Unity smooths
        /// keyboard axes over time and throws for an axis not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        // The start's side: a key goes down in the next frame, and a press comes up in the one after.
        public static void Hold(KeyCode key) => planned.Add((Engine.frameCount + 1, key, true));

        public static void Release(KeyCode key) => planned.Add((Engine.frameCount + 1, key, false));

        public static void Press(KeyCode key)
        {
            Hold(key);
            planned.Add((Engine.frameCount + 2, key, false));
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            foreach (var (_, key, press) in planned.Where(p => p.frame == Engine.frameCount))
            {
                if (press && held.Add(key)) down.Add(key);
                if (!press && held.Remove(key)) up.Add(key);
            }
            planned.RemoveAll(p => p.frame <= Engine.frameCount);
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            planned.Clear();
            axes.Clear();
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;

        public static CursorLockMode lockState { get; set; }
    }

    // The game's log goes to standard error, never to standard output.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogFormat(string format, params object[] args) => Console.Error.WriteLine(format, args);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int active = -1;
        static int? pending;

        // The start's side: scenes are registered in build order, each with the code that creates its objects.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => new Scene { name = active < 0 ? null : scenes[active].name, buildIndex = active };

        public static void LoadScene(string sceneName) => pending = scenes.FindIndex(s => s.name == sceneName);

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        // Done by the frame loop at the end of a frame, and by the start for the first scene.
        public static void ApplyLoad()
        {
            if (pending is not int index)
                return;
            pending = null;
            if (index < 0 || index >= scenes.Count)
            {
                Debug.Log("Scene " + index + " couldn't be loaded");
                return;
            }
            Engine.Unload();
            active = index;
            Engine.Build(scenes[index].build);
        }

        internal static void Reset()
        {
            scenes.Clear();
            active = -1;
            pending = null;
        }
    }
}
