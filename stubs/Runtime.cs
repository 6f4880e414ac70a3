// Stand-in of the game engine's runtime services: time, input, PlayerPrefs, application and scenes,
// yields, the inspector attributes, and the components that stand for devices (camera, audio,
// animation, rendering). Device components keep their state and make no sound or picture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble, realtimeAsDouble;

        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time => (float)timeAsDouble;

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            timeAsDouble += deltaTime;
            realtimeAsDouble += seconds;
        }

        internal static void Reset()
        {
            timeAsDouble = realtimeAsDouble = 0;
            deltaTime = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode { Escape, RightArrow, LeftArrow, Home, Menu, P }

    public static class Input
    {
        static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>Host: the key is down in the next frame and up in the one after.</summary>
        public static void PressKey(KeyCode key) => pending.Add(key);

        internal static void BeginFrame()
        {
            up = down;
            down = pending;
            pending = new HashSet<KeyCode>();
            TouchControlsKit.TCKInput.BeginFrame();
        }

        internal static void Reset()
        {
            pending.Clear(); down.Clear(); up.Clear();
            TouchControlsKit.TCKInput.Reset();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value) { Forget(key); ints[key] = value; }
        public static void SetFloat(string key, float value) { Forget(key); floats[key] = value; }
        public static void SetString(string key, string value) { Forget(key); strings[key] = value; }

        public static void DeleteAll() { ints.Clear(); floats.Clear(); strings.Clear(); }

        static void Forget(string key) { ints.Remove(key); floats.Remove(key); strings.Remove(key); }

        /// <summary>Lines of "type key=value", type being int, float or string.</summary>
        internal static void Load(string path)
        {
            DeleteAll();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int space = line.IndexOf(' '), equals = line.IndexOf('=');
                if (space < 0 || equals < space) continue;
                string type = line.Substring(0, space), key = line.Substring(space + 1, equals - space - 1), value = line.Substring(equals + 1);
                if (type == "int") SetInt(key, int.Parse(value, CultureInfo.InvariantCulture));
                else if (type == "float") SetFloat(key, float.Parse(value, CultureInfo.InvariantCulture));
                else SetString(key, value);
            }
        }

        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file,
                ints.Select(p => "int " + p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture))
                .Concat(floats.Select(p => "float " + p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)))
                .Concat(strings.Select(p => "string " + p.Key + "=" + p.Value)));
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        /// <summary>
        /// A fixed id here, unlike Unity, where it is the application's bundle identifier from the
        /// player settings.
        /// </summary>
        public static string identifier => "com.example.trainracing";
        public static string loadedLevelName => Engine.ActiveScene;

        public static void LoadLevel(string name) => Engine.RequestScene(name);

        public static AsyncOperation LoadLevelAsync(string name) => Engine.pendingAsync = new AsyncOperation { sceneName = name };

        public static void Quit() => Engine.Quit();

        /// <summary>
        /// Prints the address instead of opening it, whereas Unity opens it in the browser or the
        /// app that handles it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1080 here, unlike Unity, which reports the current screen height in pixels.
        /// </summary>
        public static int height => 1080;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// <summary>A sphere of <see cref="radius"/> around its object's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// Every Collider has a radius here, unlike Unity, where Collider is a base class and
        /// radius belongs to SphereCollider.
        /// </summary>
        public float radius = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.SceneObjects
            .Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool isPlaying { get; private set; }
        bool paused;

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }

        /// <summary>
        /// Plays nothing here, unlike Unity, which creates a temporary object that plays the clip
        /// at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Animation : Behaviour
    {
        public string played { get; private set; }

        public void Play() => played = "default";
        /// <summary>
        /// Always returns true here, unlike Unity, which returns false when the named animation
        /// cannot be played.
        /// </summary>
        public bool Play(string animation) { played = animation; return true; }
    }

    public class Animator : Behaviour
    {
        public string trigger { get; private set; }

        public void SetTrigger(string name) => trigger = name;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public void SetFloat(string property, float value) => values[property] = value;
        public float GetFloat(string property) => values.TryGetValue(property, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        Material[] slots = new Material[0];

        public Material[] materials { get => (Material[])slots.Clone(); set => slots = (Material[])value.Clone(); }
    }

    public static class RenderSettings
    {
        public static Material skybox = new Material { name = "skybox" };
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    /// <summary>The glow around a light; scripts reach it as GetComponent("Halo").</summary>
    public sealed class Halo : Behaviour { }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>
        /// Reads whichever scene is active now, so a Scene kept across a load reports the new one,
        /// unlike Unity, where a Scene value names the scene it came from.
        /// </summary>
        public string name => Engine.ActiveScene;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();

        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
