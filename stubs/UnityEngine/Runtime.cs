// Stand-in for the engine (UnityEngine): time, input, logging, saved preferences, levels, and the
// frame loop that a host runs. Not the engine; written from the scripts' call sites and the
// host's needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Space, Escape, LeftShift, RightShift, PageUp, PageDown,
        UpArrow, DownArrow, LeftArrow, RightArrow, X,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Mouse0, Mouse1
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>Fed by the host each frame: keys held, keys that went down this frame, mouse axes.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> releaseAfterFrame = new HashSet<KeyCode>();
        private static float mouseX, mouseY, wheel;

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return mouseX;
                case "Mouse Y": return mouseY;
                case "Mouse ScrollWheel": return wheel;
            }
            throw new ArgumentException("Input axis " + axisName + " is not set up");
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool anyKey { get { return held.Count > 0; } }

        /// <summary>Host side: the key goes down for the next frame and comes up after it.</summary>
        public static void Press(KeyCode key) { Hold(key); releaseAfterFrame.Add(key); }

        public static void Hold(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key) { held.Remove(key); down.Remove(key); }

        /// <summary>Host side: the mouse axes for the next frame.</summary>
        public static void Mouse(float x, float y, float scroll) { mouseX = x; mouseY = y; wheel = scroll; }

        internal static void EndFrame()
        {
            down.Clear();
            foreach (KeyCode k in releaseAfterFrame) held.Remove(k);
            releaseAfterFrame.Clear();
            mouseX = mouseY = wheel = 0;
        }

        public static void Reset()
        {
            held.Clear(); down.Clear(); releaseAfterFrame.Clear();
            mouseX = mouseY = wheel = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output.WriteLine(message); }
    }

    /// <summary>Kept in a plain text file (key, type, value a line) so that they last from run to run.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        /// <summary>Host side: where the preferences are kept; tests point it at a file of their own.</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 2) values[parts[0]] = parts[1];
                    }
                return values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Each set rewrites the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + kv.Value));
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            if (File.Exists(path)) File.Delete(path);
        }
    }

    public static class Application
    {
        internal static int pendingLevel = -1;
        public static int loadedLevel { get; internal set; }
        public static bool quitRequested { get; set; }

        /// <summary>The level loads at the end of the frame: every object of the scene goes, statics stay.</summary>
        public static void LoadLevel(int index) { pendingLevel = index; }
        /// <summary>
        /// Quit only sets quitRequested here for the host to read, while Unity closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// These cursor flags are only stored in this stub, while Unity applies them to the system
        /// cursor.
        /// </summary>
        public static bool lockCursor { get; set; }
        public static bool showCursor { get; set; } = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    /// <summary>
    /// The host's frame loop: Start once per script before its first Update, trigger messages for
    /// the declared contacts, Update, coroutines whose wait has passed, animation and sound time,
    /// LateUpdate, then delayed destroys and a requested level load.
    /// </summary>
    public static class Engine
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Component> components = new List<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Contact> contacts = new List<Contact>();

        public static float FixedStep = 0.02f;
        public static TextWriter Output = Console.Out;
        /// <summary>Builds scene n's objects, as a scene file would.</summary>
        public static Action<int> SceneBuilder;

        private class Contact
        {
            public GameObject inside, trigger;
            public bool touching, ended;
        }

        internal static void Add(GameObject go) { objects.Add(go); }
        internal static void Remove(GameObject go) { objects.Remove(go); }
        internal static void Register(Component c) { components.Add(c); }

        internal static IEnumerable<GameObject> Live() { return objects.Where(o => !o.destroyed); }
        public static IEnumerable<GameObject> Objects { get { return Live().ToList(); } }

        internal static void ScheduleDestroy(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void Sound(AudioSource source)
        {
            Output.WriteLine("[sound] " + source.name + ": " + source.clip.name);
        }

        /// <summary>Loads scene n now, as at the start of the program.</summary>
        public static void LoadLevel(int n)
        {
            foreach (GameObject go in objects) Kill(go);
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            destroys.Clear();
            contacts.Clear();
            Application.pendingLevel = -1;
            Application.loadedLevel = n;
            SceneBuilder(n);
        }

        /// <summary>From now on the collider of inside is within the trigger of trigger (or no longer).</summary>
        public static void SetContact(GameObject inside, GameObject trigger, bool touching)
        {
            Contact c = contacts.FirstOrDefault(k => k.inside == inside && k.trigger == trigger);
            if (c == null && touching) contacts.Add(new Contact { inside = inside, trigger = trigger });
            else if (c != null && !touching) c.ended = true;
        }

        public static void Frame()
        {
            // Every frame lasts exactly FixedStep here, whereas Unity's deltaTime is the measured
            // length of each frame.
            Time.deltaTime = FixedStep;
            Time.time += FixedStep;
            foreach (MonoBehaviour mb in Scripts().Where(s => !s.started).ToList())
            {
                // Start runs here even for a script whose enabled is false, unlike Unity, which
                // waits until the script is enabled.
                if (!mb || !mb.gameObject) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            Triggers();
            foreach (MonoBehaviour mb in Scripts().ToList()) if (Runs(mb)) Call(mb, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (co.resumeAt <= Time.time + FixedStep / 2 && coroutines.Remove(co) && co.owner) Step(co);
            foreach (Component c in components.ToList())
            {
                if (c.destroyed || c.gameObject.destroyed) continue;
                if (c is Animation) ((Animation)c).Advance(FixedStep);
                if (c is AudioSource) ((AudioSource)c).Advance(FixedStep);
            }
            foreach (MonoBehaviour mb in Scripts().ToList()) if (Runs(mb)) Call(mb, "LateUpdate");
            foreach (var d in destroys.Where(d => d.Value <= Time.time + FixedStep / 2).ToList())
            {
                destroys.Remove(d);
                Kill(d.Key);
            }
            Input.EndFrame();
            if (Application.pendingLevel >= 0) LoadLevel(Application.pendingLevel);
        }

        private static IEnumerable<MonoBehaviour> Scripts() { return components.OfType<MonoBehaviour>(); }

        private static bool Runs(MonoBehaviour mb) { return mb.started && mb.enabled && mb && mb.gameObject; }

        private static void Kill(Object obj)
        {
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if (ReferenceEquals(go, null)) return;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }

        private static void Triggers()
        {
            foreach (Contact c in contacts.ToList())
            {
                Collider a = c.inside.collider, b = c.trigger.collider;
                bool on = !c.ended && a && b && a.enabled && b.enabled;
                if (on && !c.touching) { Message(c, "OnTriggerEnter"); c.touching = true; }
                if (on) Message(c, "OnTriggerStay");
                else if (c.touching) { Message(c, "OnTriggerExit"); c.touching = false; }
                if (c.ended) contacts.Remove(c);
            }
        }

        private static void Message(Contact c, string method)
        {
            foreach (MonoBehaviour mb in c.trigger.GetComponents(typeof(MonoBehaviour)))
                if (Runs(mb)) Call(mb, method, c.inside.collider);
            foreach (MonoBehaviour mb in c.inside.GetComponents(typeof(MonoBehaviour)))
                if (Runs(mb)) Call(mb, method, c.trigger.collider);
        }

        /// <summary>Calls the named method, whatever its access, on every script of the object.</summary>
        internal static void SendMessage(GameObject go, string method)
        {
            foreach (MonoBehaviour mb in go.GetComponents(typeof(MonoBehaviour))) Call(mb, method);
        }

        private static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(k => k.Name == method && k.GetParameters().Length == args.Length);
                if (m == null) continue;
                object result;
                try { result = m.Invoke(mb, args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
                IEnumerator routine = result as IEnumerator;
                if (routine != null) mb.StartCoroutine(routine);
                return;
            }
        }

        /// <summary>Runs a coroutine to its next yield.</summary>
        internal static void Step(Coroutine co)
        {
            if (!co.routine.MoveNext()) return;
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.resumeAt = Time.time + Math.Max(Engine.FixedStep, wait == null ? 0 : wait.seconds);
            coroutines.Add(co);
        }
    }
}
