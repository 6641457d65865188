using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the example host, as a player starts it: fresh statics (as at program start), the
/// test's own preferences file, the scripts' log captured.
/// </summary>
public sealed class Play
{
    public readonly StringWriter Log = new StringWriter();

    public Play(int level, bool vr = false, params (string key, int value)[] prefs)
    {
        foreach (Type t in typeof(systemGame).Assembly.GetTypes())
            if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "nightwatch-test.prefs.txt");
        PlayerPrefs.DeleteAll();
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        Engine.Output = Log;
        Host.Start(level, vr);
    }

    /// <summary>Host commands, one a line.</summary>
    public Play Run(string commands)
    {
        foreach (string line in commands.Split('\n')) Host.Execute(line);
        return this;
    }

    public static GameObject Obj(string name) { return GameObject.Find(name); }

    public static T Get<T>(string name) where T : Component { return (T)Obj(name).GetComponent(typeof(T)); }

    public static string Text(string name) { return Get<TextMesh>(name).text; }

    public static bool Shown(string name) { return Obj(name).renderer.enabled; }

    public static string Texture(string name) { return Obj(name).renderer.material.GetTexture("_MainTex").name; }

    public bool Logged(string text) { return Log.ToString().Contains(text); }

    public int Count(string text) { return Log.ToString().Split('\n').Count(l => l.Contains(text)); }
}
