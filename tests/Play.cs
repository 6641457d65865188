using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the example host, as a player starts it: the scripts' statics as at program start, the
/// test's own preferences file, the scripts' log captured.
/// </summary>
public sealed class Play
{
    public readonly StringWriter Log = new StringWriter();
    private static Dictionary<FieldInfo, object> initialStatics;

    public Play(int level, bool vr = false, Action setup = null, params (string key, int value)[] prefs)
    {
        if (initialStatics == null)
            initialStatics = typeof(systemGame).Assembly.GetTypes()
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .ToDictionary(f => f, f => f.GetValue(null));
        foreach (var field in initialStatics) field.Key.SetValue(null, field.Value);
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "nightwatch-test.prefs.txt");
        PlayerPrefs.DeleteAll();
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        Engine.Output = Log;
        if (setup != null) setup();
        Host.Start(level, vr);
    }

    /// <summary>Host commands, one a line.</summary>
    public Play Run(string commands)
    {
        foreach (string line in commands.Split('\n')) Host.Execute(line);
        return this;
    }

    /// <summary>Runs frames until the condition holds, for at most the given game time.</summary>
    public bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Engine.FixedStep)
        {
            if (condition()) return true;
            Engine.Frame();
        }
        return condition();
    }

    public static GameObject Obj(string name) { return GameObject.Find(name); }

    public static T Get<T>(string name) where T : Component { return (T)Obj(name).GetComponent(typeof(T)); }

    public static string Text(string name) { return Get<TextMesh>(name).text; }

    public static bool Shown(string name) { return Obj(name).renderer.enabled; }

    public static string Texture(string name) { return Obj(name).renderer.material.GetTexture("_MainTex").name; }

    public bool Logged(string text) { return Log.ToString().Contains(text); }

    public int Count(string text) { return Log.ToString().Split('\n').Count(l => l.Contains(text)); }
}
