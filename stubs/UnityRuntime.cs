// Stand-in for the Unity player's run loop and its services (Application, Time, Input, PlayerPrefs,
// Debug, coroutines). Engine is what the host program drives: it builds a scene through SceneBuilder,
// then runs frames of 1/60 s unscaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static Action<int> SceneBuilder;
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        internal static readonly List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>>();
        internal static bool building;
        internal static int pendingLevel = -1;
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        internal class Repeat { public MonoBehaviour owner; public string method; public float next, rate; }

        internal static IEnumerable<GameObject> Live() { return objects.ToArray().Where(go => !go.destroyed); }

        // Forgets every object and timer, as a fresh start of the player does.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            routines.Clear(); invokes.Clear(); destroys.Clear();
            pendingLevel = -1; QuitRequested = false;
            Time.Reset(); Input.Clear(); Random.seed = 0;
            Physics2D.contacts.Clear();
        }

        // Keeps a host-built object and its children out of the scene, as a prefab asset.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        public static void LoadLevel(int index)
        {
            foreach (GameObject go in Live()) if (go.transform.parent == null && !go.kept) DestroyNow(go);
            Application.loadedLevel = index;
            int first = objects.Count;
            building = true;
            try { SceneBuilder(index); } finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToArray()) go.Wake(false);
        }

        public static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                // Called once per frame whenever timeScale is above zero, and the physics step
                // takes that frame's deltaTime. Unity instead runs FixedUpdate on its own fixed
                // step (0.02 s by default), zero or more times a frame.
                foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "Update");
            RunRoutines(false);
            foreach (Repeat r in invokes.ToArray())
            {
                if (!r.owner) invokes.Remove(r);
                else if (r.owner.gameObject.activeInHierarchy && Time.time >= r.next - 1e-5f) { r.next += r.rate; Call(r.owner, r.method); }
            }
            RunRoutines(true);
            foreach (Tuple<Object, float> d in destroys.ToArray())
                if (d.Item2 <= Time.time + 1e-5f) { destroys.Remove(d); DestroyNow(d.Item1); }
            Input.Clear();
            if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadLevel(level); }
        }

        // The enabled behaviours of active objects, at this moment; each is checked again before its call.
        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                    if (b.enabled && !b.destroyed && b.awoken && b.gameObject.activeInHierarchy) yield return b;
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            Tuple<Type, string> key = Tuple.Create(type, name);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            return m;
        }

        // Calls a message method when the behaviour has one; an exception is printed, as the player
        // logs it, and the frame goes on.
        internal static void Call(Behaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null || b.destroyed) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.Log("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException); }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator body, string name)
        {
            Coroutine c = new Coroutine { owner = owner, body = body, name = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            try
            {
                if (!c.body.MoveNext()) { c.stopped = true; return; }
            }
            catch (Exception e) { c.stopped = true; Debug.Log("Exception in coroutine " + c.name + ": " + e); return; }
            object y = c.body.Current;
            c.atEnd = y is WaitForEndOfFrame;
            c.wakeAt = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0f;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.stopped || !c.owner || !c.owner.gameObject.activeInHierarchy) { routines.Remove(c); continue; }
                if (c.atEnd != endOfFrame || Time.time < c.wakeAt - 1e-5f) continue;
                if (endOfFrame || c.frame < Time.frameCount) Step(c);
            }
            routines.RemoveAll(c => c.stopped);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (component != null) component.gameObject.components.Remove(component);
            obj.destroyed = true;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string name;
        internal bool stopped, atEnd;
        internal float wakeAt;
        internal int frame;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        /// <summary>
        /// This only logs and raises QuitRequested for the host; a Unity player closes the
        /// application.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
        /// <summary>
        /// This only logs the address, where Unity would open it in the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open URL " + url); }
    }

    public static class Time
    {
        public const float frame = 1f / 60f;
        static double clock;
        public static float timeScale = 1f;
        public static float time { get { return (float)clock; } }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Always the fixed 1/60 s, and deltaTime is that times timeScale. In Unity both come from
        /// the real time the last frame took.
        /// </summary>
        public static float unscaledDeltaTime { get { return frame; } }
        public static int frameCount { get; private set; }

        internal static void Advance() { deltaTime = frame * timeScale; clock += deltaTime; frameCount++; }
        internal static void Reset() { clock = 0; deltaTime = 0; frameCount = 0; timeScale = 1f; }
    }

    /// <summary>
    /// Only three key codes exist here; Unity's KeyCode names every key, mouse button and joystick
    /// button.
    /// </summary>
    public enum KeyCode { Escape, Menu, P }

    // Fed by the host: a key is down for one frame and up the frame after; a button is down one frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }

        public static void PressKey(KeyCode key) { down.Add(key); }
        public static void ReleaseKey(KeyCode key) { up.Add(key); }
        public static void PressButton(string buttonName) { buttons.Add(buttonName); }
        internal static void Clear() { down.Clear(); up.Clear(); buttons.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
        // There is no renderer to draw on.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    // Typed values in memory; the host can load them from a file and save them back.
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        // One line a value: "i Key=1", "f Key=1.5" or "s Key=text".
        public static IEnumerable<string> Lines(string prefix = "")
        {
            foreach (KeyValuePair<string, object> p in values)
                if (p.Key.StartsWith(prefix, StringComparison.Ordinal))
                    yield return (p.Value is int ? "i " : p.Value is float ? "f " : "s ") + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture);
        }

        public static void Save(string file) { File.WriteAllLines(file, Lines()); }

        public static void Load(string file)
        {
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (line.Length < 3 || eq < 0) continue;
                string key = line.Substring(2, eq - 2), text = line.Substring(eq + 1);
                if (line[0] == 'i') SetInt(key, int.Parse(text, CultureInfo.InvariantCulture));
                else if (line[0] == 'f') SetFloat(key, float.Parse(text, CultureInfo.InvariantCulture));
                else SetString(key, text);
            }
        }
    }
}
