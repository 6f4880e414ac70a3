// Plays the engine's part for a user: loads the first scene and turns each typed command into what the
// engine would do with a tap or a key (the README's table of commands).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Program calls Start once and then Do for each input line; commands that act on the scene run an
/// engine frame afterwards, and wait runs the engine for its seconds instead, so the next command
/// sees the result.
/// </summary>
public static class Host
{
    /// <summary>
    /// Numbers typed in commands are read with a dot as the decimal separator whatever the
    /// machine's culture, so "wait 1.5" means one and a half seconds everywhere.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    /// <summary>A fresh run: PlayerPrefs from the file (or memory when null), the scenes, the first scene and its first frame.</summary>
    public static void Start(string scene, string prefsFile)
    {
        Engine.PrefsFile = prefsFile;
        Engine.Reset();
        // The scene builders are registered before the first scene is looked up by its name.
        Scenes.Register();
        Engine.LoadFirstScene(scene);
        Engine.Frame();
    }

    public static void Do(string line)
    {
        // Splitting drops empty entries, so runs of spaces act as one separator and a blank line
        // does nothing; command words are matched case-sensitively.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string[] args = words.Skip(1).ToArray();
        // Any exception from a command, such as a bad number or a missing argument, ends only that
        // command: its message is printed and the read loop goes on.
        try
        {
            switch (words[0])
            {
                case "click": Click(args); break;
                case "slide": Slide(args); break;
                case "key": Key(args); break;
                case "touch": Need(args, 1, "touch action"); TCKInput.Press(args[0]); Engine.Frame(); break;
                case "wait": Need(args, 1, "wait seconds"); Engine.Run(float.Parse(args[0], Invariant)); break;
                case "pause": Engine.Pause(); break;
                // The rest of the line is joined back with single spaces, so "show Main Camera"
                // looks up "Main Camera"; with no arguments the whole scene's UI is listed.
                case "show": if (args.Length == 0) ShowScene(); else ShowObject(string.Join(" ", args)); break;
                case "quit": Engine.Quit(); break;
                default: throw new ArgumentException("unknown command '" + words[0] + "': click, slide, key, touch, wait, pause, show, quit");
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// Checks only a minimum, so extra arguments are not rejected here.
    /// </summary>
    static void Need(string[] args, int count, string usage)
    {
        if (args.Length < count) throw new ArgumentException("usage: " + usage);
    }

    /// <summary>A UI event: the public method on the first active instance of the script.</summary>
    static void Click(string[] args)
    {
        Need(args, 1, "click Script.method [args]");
        // The last dot splits script from method, so "Examples.TwoDPlayerControl.Flip" gives
        // script "Examples.TwoDPlayerControl" and method "Flip"; a dot below 1 means no dot at all
        // or an empty script name.
        int dot = args[0].LastIndexOf('.');
        if (dot < 1) throw new ArgumentException("usage: click Script.method [args]");
        string scriptName = args[0].Substring(0, dot), methodName = args[0].Substring(dot + 1);
        string[] values = args.Skip(1).ToArray();
        // Component types are searched in the game's assembly first, then the engine's; either the
        // short or the full name matches, and the first hit wins.
        Type type = typeof(GameManager).Assembly.GetTypes().Concat(typeof(Object).Assembly.GetTypes())
            .FirstOrDefault(t => typeof(Component).IsAssignableFrom(t) && (t.Name == scriptName || t.FullName == scriptName));
        if (type == null) throw new ArgumentException("no script named " + scriptName);
        Object target = Object.FindObjectOfType(type);
        if (!target) throw new ArgumentException("no active " + scriptName + " in scene " + Engine.ActiveScene);
        // The overload is picked by name and argument count only; each typed value is then
        // converted to that overload's parameter type.
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == values.Length);
        if (method == null) throw new ArgumentException("no public method " + scriptName + "." + methodName + " taking " + values.Length + " argument(s)");
        object[] parameters = method.GetParameters().Select((p, i) => Convert(values[i], p.ParameterType)).ToArray();
        // An exception thrown inside the called method is unwrapped and handed to Engine.Report
        // rather than printed as a usage error, and the frame still runs.
        try { method.Invoke(target, parameters); }
        catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
        Engine.Frame();
    }

    /// <summary>
    /// Values are tried as string, bool, enum (case-insensitive), then primitive numbers in
    /// invariant culture, so "3" fits an int and "0.5" a float; any other type takes the value as
    /// the name of an active GameObject and returns that object or its component of the type.
    /// </summary>
    static object Convert(string value, Type type)
    {
        if (type == typeof(string)) return value;
        if (type == typeof(bool)) return bool.Parse(value);
        if (type.IsEnum) return Enum.Parse(type, value, true);
        if (type.IsPrimitive) return System.Convert.ChangeType(value, type, Invariant);
        GameObject go = GameObject.Find(value);
        if (!go) throw new ArgumentException("no active object named " + value);
        if (type == typeof(GameObject)) return go;
        Component c = go.GetComponent(type);
        if (!c) throw new ArgumentException(value + " has no " + type.Name);
        return c;
    }

    static void Slide(string[] args)
    {
        Need(args, 2, "slide object value");
        // GameObject.Find sees only active objects, so a slider under a hidden panel is reported
        // as missing.
        GameObject go = GameObject.Find(args[0]);
        Slider slider = go ? go.GetComponent<Slider>() : null;
        if (!slider) throw new ArgumentException("no active slider named " + args[0]);
        slider.value = float.Parse(args[1], Invariant);
        Engine.Frame();
    }

    static void Key(string[] args)
    {
        Need(args, 1, "key KeyCode");
        // The key name is matched case-insensitively, so "escape" gives KeyCode.Escape.
        if (!Enum.TryParse(args[0], true, out KeyCode key)) throw new ArgumentException("no key named " + args[0]);
        Input.PressKey(key);
        Engine.Frame();
        Engine.Frame();
    }

    static void ShowScene()
    {
        Console.WriteLine("scene " + Engine.ActiveScene);
        // Only active objects with at least one of the UI parts listed in Ui get a line, for
        // example "SpeedSlider: value 5".
        foreach (GameObject go in Engine.SceneObjects.Where(g => g.activeInHierarchy))
        {
            string ui = Ui(go);
            if (ui.Length > 0) Console.WriteLine(go.name + ":" + ui);
        }
    }

    static string Ui(GameObject go) => string.Concat(go.GetComponents<Component>().Select(Ui));

    /// <summary>
    /// Each case adds one property with a leading space; components of any other type add nothing.
    /// </summary>
    static string Ui(Component c)
    {
        switch (c)
        {
            case Text t: return " text \"" + t.text + "\"";
            case TextMeshProUGUI t: return " text \"" + t.text + "\"";
            case Slider t: return " value " + F(t.value);
            case Image t: return " fill " + F(t.fillAmount) + " sprite " + Name(t.sprite);
            case RawImage t: return " texture " + Name(t.texture);
            case Button t: return " interactable " + t.interactable;
            default: return "";
        }
    }

    static void ShowObject(string name)
    {
        // GameObject.Find sees only active objects; the fallback looks the name up among
        // Engine.SceneObjects instead.
        GameObject go = GameObject.Find(name) ?? Engine.SceneObjects.FirstOrDefault(g => g.name == name);
        if (!go) throw new ArgumentException("no object named " + name);
        Transform t = go.transform;
        Console.WriteLine(go.name + ": active " + go.activeInHierarchy + ", position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale
            + (t is RectTransform rect ? ", offsetMin " + rect.offsetMin + ", offsetMax " + rect.offsetMax : ""));
        // The Transform is left out because its values are printed on the line above; every other
        // component gets its own indented line.
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            string s = "  " + c.GetType().Name;
            if (c is Behaviour b) s += " enabled " + b.enabled;
            switch (c)
            {
                case AudioSource a: s += " playing " + a.isPlaying + " clip " + Name(a.clip); break;
                case Animation a: s += " playing " + (a.played ?? "none"); break;
                case Animator a: s += " trigger " + (a.trigger ?? "none"); break;
                case Renderer r: s += " materials " + string.Join(", ", r.materials.Select(Name)); break;
                case Collider col: s += " radius " + F(col.radius) + (col.isTrigger ? " trigger" : ""); break;
                case Rigidbody2D body: s += " velocity " + body.velocity; break;
            }
            Console.WriteLine(s + Ui(c));
        }
    }

    static string Name(Object o) => o ? o.name : "none";

    /// <summary>
    /// A negative zero becomes 0 so it never prints as "-0"; up to three decimals are kept, so
    /// 0.12345 gives "0.123" and 2 gives "2".
    /// </summary>
    static string F(float v) => (v == 0 ? 0 : v).ToString("0.###", Invariant);
}
