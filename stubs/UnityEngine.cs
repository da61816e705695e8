// Stand-in for the Unity engine's core (UnityEngine, UnityEngine.SceneManagement): objects and
// components, lifecycle methods found by name, coroutines, invokes, game time and scene loads,
// plus a tiny host side (Engine) that steps frames and holds the scene builders. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.name : ownName;
            set => ownName = value;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps the original's name, where Unity appends (Clone). Its components are
            // shallow copies, so fields that point inside the original still point there, where
            // Unity redirects them into the copy.
            var copy = Engine.Copy((GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf) Engine.Changed(copy, true);
            return copy;
        }

        /// <summary>
        /// The target is cast to a GameObject when due, so only whole objects can go, where Unity
        /// also accepts a component. The object is dropped without the OnDisable or OnDestroy calls
        /// that Unity makes.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(new Engine.Timed { target = obj, time = t });

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Changed(this, !was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in components.ToArray()) received |= Engine.Call(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting it keeps the local position and rotation, as a scene file's child does.</summary>
        public Transform parent
        {
            get => up;
            // Unity's parent setter keeps the world position and rewrites the local one; here the
            // local values stay, and the world position moves with the new parent.
            set
            {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only parent position and rotation combine; there is no scale, which Unity also
            // applies.
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Transform root => up == null ? this : up.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        /// <summary>Degrees about the local axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awake, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awake && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Timed { target = this, method = methodName, time = time, repeat = repeatRate });

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == this);

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
        internal int frame;
        internal bool dead;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
        internal string scene;
        internal int frame;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
        /// <summary>
        /// Only prints the address, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        /// <summary>
        /// Does nothing: values live in memory for this run only, where Unity writes them to
        /// storage.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>The host side: steps frames of 0.02 s and loads scenes from the builders in Scenes.</summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timed> invokes = new List<Timed>(), destroys = new List<Timed>();
        internal static string activeScene = "", pendingScene;
        internal static AsyncOperation loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;
        static bool building;

        internal class Timed
        {
            public Object target;
            public string method;
            public float time, repeat;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0; n--) Frame();
        }

        /// <summary>Destroys the current scene's objects, then builds and wakes the named one.</summary>
        public static void Load(string name)
        {
            // Old objects are only flagged, and their OnDisable and OnDestroy are never called,
            // which Unity calls on unload.
            foreach (var o in objects) o.destroyed = true;
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            loading = null; pendingScene = null;
            activeScene = name;
            building = true;
            try { Scenes[name](); }
            finally { building = false; }
            foreach (var o in objects.ToArray())
                if (o.transform.parent == null && o.activeSelf) Changed(o, true);
        }

        static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList();
            foreach (var b in live)
                if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs once per frame with the same step, where Unity runs it on its own
            // fixed clock, zero or several times per frame.
            foreach (var b in live) if (Live(b)) Call(b, "FixedUpdate");
            foreach (var b in live) if (Live(b)) Call(b, "Update");
            foreach (var c in coroutines.ToArray()) Resume(c);
            coroutines.RemoveAll(c => c.dead);
            foreach (var i in invokes.ToArray())
            {
                if (!Due(i)) continue;
                if (((Component)i.target).gameObject.destroyed) { invokes.Remove(i); continue; }
                Call(i.target, i.method);
                if (i.repeat > 0 && invokes.Contains(i)) i.time += i.repeat; else invokes.Remove(i);
            }
            foreach (var d in destroys.ToArray())
                if (Due(d)) { destroys.Remove(d); Remove((GameObject)d.target); }
            foreach (var r in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic).ToList())
                r.transform.position += r.velocity * Time.deltaTime;
            if (loading != null && loading.frame < frame)
            {
                loading.progress = Math.Max(loading.progress, 0.9f);
                if (loading.allowSceneActivation)
                {
                    var done = loading;
                    Load(done.scene);
                    done.progress = 1;
                    done.isDone = true;
                }
            }
            if (pendingScene != null) Load(pendingScene);
        }

        static bool Live(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static bool Due(Timed t) => (t.time -= Time.deltaTime) <= 0.0001f;

        static void Resume(Coroutine c)
        {
            if (c.dead || c.frame == frame) return;
            if (!c.owner.gameObject.activeInHierarchy) { c.dead = true; return; }
            if (c.routine.Current is WaitForSeconds && (c.wait -= Time.deltaTime) > 0.0001f) return;
            if (c.routine.Current is AsyncOperation a && !a.isDone) return;
            Advance(c);
        }

        internal static void Advance(Coroutine c)
        {
            c.frame = frame;
            try
            {
                if (!c.routine.MoveNext()) c.dead = true;
                else if (c.routine.Current is WaitForSeconds w) c.wait = w.seconds;
            }
            catch (Exception x) { c.dead = true; Debug.LogError(x); }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return m;
        }

        /// <summary>Calls a method by name, whatever its access; false when the target has none.</summary>
        internal static bool Call(Object target, string name, object arg = null)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return false;
            try
            {
                if (m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator e)
                    ((MonoBehaviour)target).StartCoroutine(e);
            }
            catch (TargetInvocationException x) { Debug.LogError(x.InnerException); }
            return true;
        }

        /// <summary>Runs Awake (once) and OnEnable, or OnDisable, down an object that turned on or off.</summary>
        internal static void Changed(GameObject go, bool on)
        {
            if (building) return;
            foreach (var b in go.components.OfType<Behaviour>().ToArray())
            {
                if (on) Wake(b);
                else if (b.enabled)
                {
                    Call(b, "OnDisable");
                    foreach (var c in coroutines.Where(c => c.owner == b)) c.dead = true;
                }
            }
            foreach (var t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf) Changed(t.gameObject, on);
        }

        internal static void Wake(Component c)
        {
            if (building || !(c is Behaviour b)) return;
            if (!b.awake) { b.awake = true; Call(b, "Awake"); }
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            if (!original.activeSelf) go.SetActive(false);
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.Clone();
                k.gameObject = go;
                if (k is Behaviour b) b.awake = b.started = false;
                go.components.Add(k);
            }
            foreach (var t in original.transform.children) Copy(t.gameObject, go.transform);
            return go;
        }

        static void Remove(GameObject go)
        {
            go.transform.parent = null;
            Drop(go);
        }

        static void Drop(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var t in go.transform.children) Drop(t.gameObject);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Engine.loading = new AsyncOperation { scene = sceneName, frame = Engine.frame };

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
