// Stand-in for the Unity engine: coroutines, time, input, logging, application, screen and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (!owner || !owner.gameObject.activeInHierarchy) { Stop(); return false; }
            if (waitFor is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (waitFor is WaitForSeconds) return Time.time >= resumeAt - 1e-4f;
            if (waitFor is Coroutine c) return c.done;
            if (waitFor is AsyncOperation op) return op.isDone;
            if (waitFor is CustomYieldInstruction y) return !y.keepWaiting;
            return true;
        }

        /// <summary>Runs the routine up to its next yield; a nested routine runs at once, inside it.</summary>
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitFor = y;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                if (y is Coroutine c && c.done) continue;
                return;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame moves time forward by this fixed step, and deltaTime and time scale it by
        /// timeScale. Unity instead measures how long each frame really took.
        /// </summary>
        public const float Step = 1f / 30f;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Here this grows only with the fixed frame steps. Unity's value follows the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            timeScale = 1f; deltaTime = 0f; unscaledDeltaTime = 0f; time = 0f; unscaledTime = 0f; frameCount = 0;
        }
        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Step;
            unscaledTime += Step;
            deltaTime = Step * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Q = 113, Mouse0 = 323 }

    /// <summary>A pressed key is down in the next frame and released in the frame after.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        internal static void Reset() { queued.Clear(); down.Clear(); up.Clear(); }
        internal static void Press(KeyCode k) { queued.Add(k); }
        internal static void EndFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            down.UnionWith(queued);
            queued.Clear();
        }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        /// <summary>
        /// Here this works like GetKeyDown: a key counts as held only in the one frame after it was
        /// pressed. In Unity, GetKey stays true every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Here warnings and errors are plain lines with a text prefix. Unity logs them at their
        /// own severity without changing the message.
        /// </summary>
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception e)
        {
            var game = (e.StackTrace ?? "").Split('\n').Where(l => !l.TrimStart().StartsWith("at System."));
            Write("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + string.Join("\n", game).TrimEnd());
        }

        static void Write(string line)
        {
            Host.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public enum RuntimePlatform { WindowsEditor = 7, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// These values are fixed, so the code always reports a Linux player outside the editor.
        /// Unity reports where it really runs.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static void Quit() { Debug.Log("Application.Quit"); Host.Quit(); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 960 by 540 here. In Unity it follows the real window.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 540; } }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the folder that the environment variable PLAYERPREFS_DIR names
    /// (the working folder when unset), one "kind key=value" line per entry; written at the end of
    /// each frame that changed it.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool dirty;

        static string FilePath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
                return Path.Combine(string.IsNullOrEmpty(dir) ? Directory.GetCurrentDirectory() : dir, "PlayerPrefs.txt");
            }
        }

        internal static void Load()
        {
            values.Clear();
            dirty = false;
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int sp = line.IndexOf(' '), eq = line.IndexOf('=');
                if (sp < 0 || eq < sp) continue;
                string kind = line.Substring(0, sp), key = Uri.UnescapeDataString(line.Substring(sp + 1, eq - sp - 1));
                string v = Uri.UnescapeDataString(line.Substring(eq + 1));
                if (kind == "int") values[key] = int.Parse(v);
                else if (kind == "float") values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
                else values[key] = v;
            }
        }

        internal static void Flush()
        {
            if (!dirty) return;
            dirty = false;
            File.WriteAllLines(FilePath, values.Select(p =>
                (p.Value is int ? "int" : p.Value is float ? "float" : "string") + " " + Uri.EscapeDataString(p.Key) + "=" +
                Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }

        static void Set(string key, object v)
        {
            if (values.TryGetValue(key, out object old) && Equals(old, v)) return;
            values[key] = v;
            dirty = true;
        }

        public static void SetInt(string key, int v) { Set(key, v); }
        public static void SetFloat(string key, float v) { Set(key, v); }
        public static void SetString(string key, string v) { Set(key, v); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int d) { return values.TryGetValue(key, out object v) && v is int i ? i : d; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float d) { return values.TryGetValue(key, out object v) && v is float f ? f : d; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string d) { return values.TryGetValue(key, out object v) && v is string s ? s : d; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); dirty = true; }
        public static void Save() { Flush(); }
    }
}
