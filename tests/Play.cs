using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each test starts as a new run of the app: the game's statics back to their first values, the host
/// started on a scene, the log kept. Then it plays the host's commands as a player would.
/// </summary>
public abstract class Play
{
    /// <summary>The game's static fields as a new run has them, read before any test plays.</summary>
    static readonly Dictionary<FieldInfo, object> fresh = typeof(WState).Assembly.GetTypes()
        .Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => f.GetValue(null));

    protected readonly List<string> log = new List<string>();

    protected Play()
    {
        foreach (var f in fresh) f.Key.SetValue(null, f.Value);
        Engine.Output = log.Add;
        Random.InitState(7);
    }

    protected static void Start(string scene) => Host.Start(scene);

    protected static void Do(params string[] commands)
    {
        foreach (var c in commands) Host.Run(c);
    }

    /// <summary>Opens a scene as the game's own scene change would.</summary>
    protected static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    protected static GameObject Obj(string name) => Engine.FindAny(name);
    protected static T Get<T>(string name) where T : class => Obj(name).GetComponent<T>();
    protected static string Text(string name) => Get<Text>(name).text;
    protected static string Label(string name) => Get<UILabel>(name).text;

    /// <summary>The values a reading takes, one after another, over some seconds of play.</summary>
    protected static List<string> Watch(System.Func<string> read, float seconds)
    {
        var seen = new List<string> { read() };
        for (int i = 0; i < seconds / Time.deltaTime && !Engine.quit; i++)
        {
            Engine.Frame();
            if (read() != seen[seen.Count - 1]) seen.Add(read());
        }
        return seen;
    }
}
