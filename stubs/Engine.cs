// Stand-in of the game engine's player loop: the objects of the loaded scene, script messages, coroutines,
// Invoke, triggers, scene switches and the frame order. The host (example/) registers scene builders,
// loads the first scene and runs frames; nothing here draws, plays sound or reads a device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal int resumeFrame;
        internal double resumeTime, resumeRealtime;
        internal Coroutine waitFor;
        internal bool done;
    }

    public static class Engine
    {
        public const float FrameSeconds = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double time, int frame)> invokes = new List<(MonoBehaviour, string, double, int)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<string, Action<string>> scenes = new Dictionary<string, Action<string>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();
        static int building;
        static string pendingScene;
        internal static AsyncOperation pendingAsync;

        public static int FrameCount { get; private set; }
        public static string ActiveScene { get; private set; } = "";
        public static bool HasQuit { get; private set; }
        /// <summary>The file PlayerPrefs are loaded from and saved to; null keeps them in memory.</summary>
        public static string PrefsFile { get; set; }

        internal static IEnumerable<GameObject> Objects => objects;

        public static IEnumerable<GameObject> SceneObjects => objects.ToList();

        public static void RegisterScene(string name, Action<string> builder) => scenes[name] = builder;

        /// <summary>Forgets every object, scene and timer: a fresh start, as a new run of the player.</summary>
        public static void Reset()
        {
            objects.Clear(); scripts.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear();
            contacts.Clear(); scenes.Clear(); tweens.Clear();
            pendingScene = null; pendingAsync = null; ActiveScene = ""; HasQuit = false; FrameCount = 0; building = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Load(PrefsFile);
        }

        public static void LoadFirstScene(string name)
        {
            pendingScene = name;
            SwitchScene();
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        public static void Frame()
        {
            FrameCount++;
            Time.Advance(FrameSeconds);
            Input.BeginFrame();
            SwitchScene();
            foreach (MonoBehaviour s in Live())
                if (!s.started && s.awoken && !destroyQueue.Contains(s.gameObject))
                {
                    s.started = true;
                    Send(s, "Start");
                }
            // Bodies move once per frame by velocity times deltaTime, with no gravity, drag or
            // collision and no FixedUpdate message, unlike the engine, whose physics steps at a
            // fixed rate and applies gravity.
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy && go.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                    go.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            Triggers();
            foreach (MonoBehaviour s in Live()) if (s.started) Send(s, "Update");
            foreach (var inv in invokes.ToList())
            {
                if (FrameCount < inv.frame || Time.timeAsDouble + 1e-6 < inv.time || !invokes.Remove(inv)) continue;
                if (inv.owner && inv.owner.gameObject.activeInHierarchy) Call(inv.owner, inv.method);
            }
            foreach (Coroutine r in routines.ToList())
            {
                if (r.done || FrameCount < r.resumeFrame) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
                if (Time.timeAsDouble + 1e-6 < r.resumeTime || Time.realtimeAsDouble + 1e-6 < r.resumeRealtime) continue;
                if (r.waitFor != null && !r.waitFor.done) continue;
                Step(r);
            }
            routines.RemoveAll(r => r.done);
            foreach (MonoBehaviour s in Live()) if (s.started) Send(s, "LateUpdate");
            foreach (Func<bool> tween in tweens.ToList()) if (!tween()) tweens.Remove(tween);
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        /// <summary>Sends OnApplicationQuit to every script, saves PlayerPrefs and ends the run.</summary>
        public static void Quit()
        {
            if (HasQuit) return;
            foreach (MonoBehaviour s in scripts.ToList()) if (s && s.awoken) Send(s, "OnApplicationQuit");
            PlayerPrefs.Save();
            HasQuit = true;
        }

        /// <summary>Sends OnApplicationPause(true) to every script, as when the app goes to the background.</summary>
        public static void Pause()
        {
            foreach (MonoBehaviour s in scripts.ToList()) if (s && s.awoken) Send(s, "OnApplicationPause", true);
        }

        /// <summary>Takes a built object out of the scene to serve as a prefab: Instantiate puts copies of it in.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.asset = true;
            go.kept = true;
            return go;
        }

        static IEnumerable<MonoBehaviour> Live() => scripts.ToList().Where(s => s && s.enabled && s.gameObject.activeInHierarchy);

        static void SwitchScene()
        {
            if (pendingScene == null && pendingAsync != null && pendingAsync.allowSceneActivation) pendingScene = pendingAsync.sceneName;
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            pendingAsync = null;
            string registered = scenes.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            if (registered == null)
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (GameObject go in objects.ToList()) if (go.transform.parent is null && !go.kept) DestroyNow(go);
            ActiveScene = registered;
            int first = scripts.Count;
            building++;
            try { scenes[registered](registered); }
            finally { building--; }
            foreach (MonoBehaviour s in scripts.Skip(first).ToList()) if (s.gameObject.activeInHierarchy) Activate(s);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour s)) return;
            scripts.Add(s);
            if (building == 0 && s.gameObject.activeInHierarchy) Activate(s);
        }

        static void Activate(MonoBehaviour s)
        {
            if (!s.awoken)
            {
                s.awoken = true;
                Send(s, "Awake");
            }
            if (s.enabled && s.gameObject.activeInHierarchy) Send(s, "OnEnable");
        }

        static IEnumerable<GameObject> Subtree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value) return;
            if (building > 0 || go.asset) { go.active = value; return; }
            List<GameObject> before = Subtree(go).Where(g => g.activeInHierarchy).ToList();
            go.active = value;
            if (!value)
            {
                foreach (GameObject g in before)
                    foreach (MonoBehaviour s in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (s.awoken && s.enabled) Send(s, "OnDisable");
                        StopCoroutines(s, r => true);
                    }
            }
            else
            {
                foreach (GameObject g in Subtree(go).Where(g => g.activeInHierarchy).ToList())
                    foreach (MonoBehaviour s in g.components.OfType<MonoBehaviour>().ToList()) Activate(s);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour s) || building > 0 || !s.awoken || !s.gameObject.activeInHierarchy) return;
            Send(s, s.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void Destroy(Object o)
        {
            if (!(o is null) && !destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        static void DestroyNow(Object o)
        {
            // Destroying a Transform does nothing and logs nothing in this stub, while the engine
            // refuses it and logs an error.
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (GameObject g in Subtree(go).ToList())
                {
                    foreach (MonoBehaviour s in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (s.awoken && s.enabled && g.activeInHierarchy) Send(s, "OnDisable");
                        if (s.awoken) Send(s, "OnDestroy");
                        scripts.Remove(s);
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParent(null, false);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour s && s.awoken) Send(s, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m) scripts.Remove(m);
            }
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try { copy = Copy(source, null, map); }
            finally { building--; }
            foreach (GameObject g in Subtree(copy).ToList())
                foreach (MonoBehaviour s in g.components.OfType<MonoBehaviour>().ToList())
                    if (g.activeInHierarchy) Activate(s);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // Only a prefab's root gets the "(Clone)" suffix, and the root copy is always active,
            // whereas the engine appends "(Clone)" to every instantiated root and keeps the
            // source's own active state.
            var copy = new GameObject(source.asset ? source.name + "(Clone)" : source.name) { tag = source.tag, active = parent is null || source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component n = copy.AddComponent(c.GetType());
                // Every instance field, private ones included, is copied shallowly, so references
                // to objects inside the copied hierarchy still point at the originals, while the
                // engine copies only serialized fields and remaps such references to the clones.
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.Name != "awoken" && f.Name != "started") f.SetValue(n, f.GetValue(c));
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name if the script declares it, with the argument or without, as declared.</summary>
        public static void Send(MonoBehaviour s, string message, object arg = null)
        {
            MethodInfo m = FindMethod(s.GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(s, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator e) StartCoroutine(s, e, message);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
        }

        static void Call(MonoBehaviour s, string method)
        {
            if (FindMethod(s.GetType(), method) == null) Debug.Log("Trying to Invoke method: " + s.GetType().Name + "." + method + " couldn't be called.");
            else Send(s, method);
        }

        public static void Report(Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + at);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Coroutine { owner = owner, routine = routine, name = name };
            routines.Add(r);
            Step(r);
            return r;
        }

        static void Step(Coroutine r)
        {
            try
            {
                if (!r.routine.MoveNext()) { r.done = true; return; }
            }
            catch (Exception e)
            {
                r.done = true;
                Report(e);
                return;
            }
            r.resumeFrame = FrameCount + 1;
            r.resumeTime = r.resumeRealtime = 0;
            r.waitFor = null;
            // Any other yielded value, such as a nested IEnumerator, WaitUntil or
            // WaitForEndOfFrame, just waits one frame here, while the engine runs a yielded
            // IEnumerator as a nested coroutine and waits for it to finish.
            switch (r.routine.Current)
            {
                case WaitForSeconds w: r.resumeTime = Time.timeAsDouble + w.seconds; break;
                case WaitForSecondsRealtime w: r.resumeRealtime = Time.realtimeAsDouble + w.waitTime; break;
                case Coroutine c: r.waitFor = c; break;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine r in routines) if (r.owner == owner && which(r)) r.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) =>
            invokes.Add((owner, method, Time.timeAsDouble + delay, FrameCount + 1));

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && i.method == method);

        static void Triggers()
        {
            List<Collider> colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var live = new HashSet<Collider>(colliders);
            contacts.RemoveWhere(p => !live.Contains(p.Item1) || !live.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Contact is a sphere test on each collider's radius around its transform
                    // position and needs no Rigidbody, while the engine uses the real collider
                    // shapes and sends trigger messages only when one of the pair has a Rigidbody.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (!a || !b || a.gameObject == b.gameObject) continue;
                    bool touching = Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius;
                    bool was = contacts.Contains((a, b));
                    string message = touching ? (was ? "OnTriggerStay" : "OnTriggerEnter") : (was ? "OnTriggerExit" : null);
                    if (message == null) continue;
                    if (touching) contacts.Add((a, b)); else contacts.Remove((a, b));
                    foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (s.awoken) Send(s, message, b);
                    foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (s.awoken) Send(s, message, a);
                }
        }
    }
}
