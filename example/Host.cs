/*
 * Reads a level number and an optional "vr" flag, builds that level through Start, then runs each
 * line read from standard input as a command. Execute splits a line into words and chooses a
 * branch on the first word. Num, Key and Find turn the other words into numbers, key codes and
 * scene objects. Unknown objects and key names raise ArgumentException, which Execute prints
 * before going on. Wait turns seconds into a count of fixed steps. Application.quitRequested is
 * the shared flag that cuts Wait short and ends the input loop.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: builds scene LEVEL, then runs frames of a fixed time step and takes a player's
/// input as typed commands, one a line.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        // Only the first argument is read as the level, with 0 when there are no arguments; "vr"
        // may stand at any position.
        int level = args.Length > 0 ? int.Parse(args[0]) : 0;
        Start(level, args.Contains("vr"));
        string line;
        // The && stops Execute from being called with null once input runs out.
        while ((line = Console.ReadLine()) != null && Execute(line)) { }
    }

    public static void Start(int level, bool virtualReality)
    {
        // Both are set: the default covers threads created later and CurrentCulture covers this
        // one, so "0.5" and Describe's numbers keep a '.' separator.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.VirtualReality = virtualReality;
        // Cleared before loading so a quit left from an earlier Start does not end Execute or Wait
        // at once.
        Application.quitRequested = false;
        Input.Reset();
        // Handed over before LoadLevel, so the level number given there reaches Scenes.Build.
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadLevel(level);
    }

    /// <summary>Runs one command; false once the program ends (quit or Application.Quit).</summary>
    public static bool Execute(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops runs of
        // it, so "  press   Space " gives ["press", "Space"].
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped and reading goes on.
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        try
        {
            switch (w[0])
            {
                case "quit": return false;
                case "wait": Wait(Num(w[1])); break;
                // Press is followed by exactly one frame, while hold and release only change input
                // and leave time to a later wait or press.
                case "press": Input.Press(Key(w[1])); Engine.Frame(); break;
                case "hold": Input.Hold(Key(w[1])); break;
                case "release": Input.Release(Key(w[1])); break;
                // The third number is optional and defaults to 0.
                case "mouse": Input.Mouse(Num(w[1]), Num(w[2]), w.Length > 3 ? Num(w[3]) : 0); break;
                case "enter": Engine.SetContact(Find(w[1]), Find(w[2]), true); break;
                case "exit": Engine.SetContact(Find(w[1]), Find(w[2]), false); break;
                // Everything after the field is joined back with single spaces, so "set sign
                // TextMesh.text hi   there" passes "hi there".
                case "set": Set(Find(w[1]), w[2], string.Join(" ", w.Skip(3))); break;
                // With no name, Show lists every object with a renderer, light or camera switched
                // on.
                case "show": Show(w.Length > 1 ? w[1] : null); break;
                default: Engine.Output.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (ArgumentException e) { Engine.Output.WriteLine(e.Message); }
        // A quit requested during the command, even by a plain wait, makes this false and ends
        // Main's loop.
        return !Application.quitRequested;
    }

    public static void Wait(float seconds)
    {
        // A step of 0.02 and "wait 1" give 50 frames, and a wait shorter than half a step gives 0.
        int frames = (int)Math.Round(seconds / Engine.FixedStep);
        for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Frame();
    }

    /// <summary>
    /// Invariant culture, so "1.5" parses the same on any machine.
    /// </summary>
    private static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Enum.Parse matches KeyCode names with case; an unknown name throws ArgumentException, which
    /// Execute reports.
    /// </summary>
    private static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name); }

    private static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        // ArgumentException here lets Execute print the message and keep reading.
        if (go == null) throw new ArgumentException(name + " is not in the scene");
        return go;
    }

    /// <summary>An inspector value, as the editor sets it: Script.field VALUE.</summary>
    public static void Set(GameObject go, string scriptField, string value)
    {
        // "Script.field" is split on the dot; a value with no dot leaves no parts[1].
        string[] parts = scriptField.Split('.');
        Component script = go.GetComponent(parts[0]);
        // Static and non-public fields can be set as well, not only public instance ones.
        FieldInfo field = script.GetType().GetField(parts[1], BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        // Convert.ChangeType parses the text into the field's type with invariant culture, which
        // works for strings, numbers and bools, such as "0.5" into a float field.
        field.SetValue(script, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
    }

    /// <summary>What the screen holds for that object, or for every object with a renderer, light or camera on.</summary>
    public static void Show(string name)
    {
        // A named lookup prints the object whether or not anything on it is switched on.
        if (name != null)
        {
            GameObject go = GameObject.Find(name);
            Engine.Output.WriteLine(go == null ? name + ": not in the scene" : Describe(go));
            return;
        }
        foreach (GameObject go in Engine.Objects)
        {
            Renderer r = go.renderer;
            Light l = (Light)go.GetComponent(typeof(Light));
            // Unity objects convert to false when missing, so each check first tests the component
            // exists and then its enabled flag; any one switched on is enough.
            if ((r && r.enabled) || (l && l.enabled) || (go.camera && go.camera.enabled)) Engine.Output.WriteLine(Describe(go));
        }
    }

    public static string Describe(GameObject go)
    {
        string s = go.name + ": active pos " + go.transform.position + " rot " + go.transform.eulerAngles + " scale " + go.transform.localScale;
        Renderer r = go.renderer;
        // Renderer details (state, main texture name or "-", alpha and texture offset) are added
        // only when the object has a renderer.
        if (r)
        {
            Texture tx = r.material.GetTexture("_MainTex");
            // "0.##" keeps up to two decimals and drops trailing zeros, so an alpha of 1 prints
            // "1" and 0.2 prints "0.2".
            s += " | renderer " + (r.enabled ? "on" : "off") + " tex " + (tx == null ? "-" : tx.name)
                + " alpha " + r.material.color.a.ToString("0.##", CultureInfo.InvariantCulture)
                + " offset " + r.material.GetTextureOffset("_MainTex");
        }
        TextMesh t = (TextMesh)go.GetComponent(typeof(TextMesh));
        if (t) s += " | text \"" + t.text + "\"";
        Light l = (Light)go.GetComponent(typeof(Light));
        if (l) s += " | light " + (l.enabled ? "on " : "off ") + l.intensity.ToString("0.##", CultureInfo.InvariantCulture);
        if (go.camera) s += " | camera " + (go.camera.enabled ? "on" : "off");
        if (go.particleSystem) s += " | particles " + go.particleSystem.bursts + " bursts";
        // Every playing AudioSource is listed, so an object with several sources can show several
        // sounds.
        foreach (AudioSource a in go.GetComponents(typeof(AudioSource)))
            if (a.isPlaying) s += " | sound " + a.clip.name + " playing";
        return s;
    }
}
