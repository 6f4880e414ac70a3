using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One engine per process: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new launch of the game through the example: the scripts' static fields go back to
/// their first values, PlayerPrefs come from a saved game (or none), and commands are typed as a user would.
/// </summary>
public abstract class Game : IDisposable
{
    static readonly List<(FieldInfo field, object value)> firstValues = Snapshot();
    readonly List<string> files = new List<string>();

    static List<(FieldInfo, object)> Snapshot()
    {
        var values = new List<(FieldInfo, object)>();
        foreach (Type type in typeof(GameManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) values.Add((f, f.GetValue(null)));
        }
        return values;
    }

    /// <summary>Launches the game at a scene; prefs is a saved game's file, or null for a fresh one kept in memory. Returns what the launch printed.</summary>
    protected static string Start(string scene, string prefs = null)
    {
        foreach (var (field, value) in firstValues) field.SetValue(null, value);
        AudioListener.volume = 1;
        return Printed(() => Host.Start(scene, prefs));
    }

    /// <summary>A saved game holding these lines ("int key=value", "float …", "string …").</summary>
    protected string Saved(params string[] lines)
    {
        string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(path, lines);
        files.Add(path);
        return path;
    }

    /// <summary>A saved game that has been through the tutorial with train 1 chosen.</summary>
    protected string Played(params string[] lines) =>
        Saved(new[] { "int tutorial=1", "int SELECTED_TRAIN=1", "int TRAIN_1_BRAKE=5" }.Concat(lines).ToArray());

    public void Dispose()
    {
        foreach (string f in files) File.Delete(f);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Do(c);
    }

    /// <summary>What the commands print.</summary>
    protected static string Output(params string[] commands) => Printed(() => Do(commands));

    static string Printed(Action action)
    {
        TextWriter before = Console.Out;
        var captured = new StringWriter();
        Console.SetOut(captured);
        try { action(); }
        finally { Console.SetOut(before); }
        return captured.ToString();
    }

    protected static string Scene => Engine.ActiveScene;

    /// <summary>An object of the scene by name, active or not.</summary>
    protected static GameObject Obj(string name) => Engine.SceneObjects.First(g => g.name == name);

    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();

    protected static string Label(string name) => Get<Text>(name).text;

    protected static bool Shown(string name) => Obj(name).activeInHierarchy;

    protected static Vector3 Position(string name) => Obj(name).transform.position;

    /// <summary>Runs frames until the condition holds, as "wait" does, for at most the given seconds.</summary>
    protected static bool WaitUntil(Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame < seconds * 60 && !Engine.HasQuit; frame++)
        {
            if (condition()) return true;
            Do("wait 0.0167");
        }
        return condition();
    }

    /// <summary>The race countdown of a level: banners, 3, 2, 1, GO.</summary>
    protected static void Countdown()
    {
        Assert.True(WaitUntil(() => GamePlayManager.instance.game_started, 8));
        Do("wait 0.1");
    }

    /// <summary>Taps the speed button up to full speed and keeps it there, boosting when the bar is full.</summary>
    protected static void Drive(float seconds, Func<bool> until = null)
    {
        for (int i = 0; i < 40; i++) Do("click GamePlayManager.speedupPlayerTrain");
        for (float t = 0; t < seconds && !(until?.Invoke() ?? false) && !GameManager.isGameOver; t += 0.5f)
            Do("click GamePlayManager.speedupPlayerTrain", "click GamePlayManager.speedupPlayerTrain", "click NewTrain.speeedUp", "wait 0.5");
    }

    /// <summary>Taps the speed up (four taps a tenth of full speed; twelve, a third) and keeps it about there.</summary>
    protected static void Crawl(float seconds, Func<bool> until, int taps = 12)
    {
        for (int i = 0; i < taps; i++) Do("click GamePlayManager.speedupPlayerTrain");
        for (float t = 0; t < seconds && !until(); t += 1.5f) Do("click GamePlayManager.speedupPlayerTrain", "wait 1.5");
    }

    /// <summary>Keeps to some half of full speed until past the signal, which its own train has turned green by then.</summary>
    protected static void PassTheSignal() => Crawl(30, () => Position("Train").z > 190, 24);

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
