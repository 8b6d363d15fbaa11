// Stand-in for the Unity engine: the player loop. Host is the stand-in's own class: it runs frames,
// keeps the scene, and takes keys, clicks and drags from the example or a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;

        /// <summary>What each scene holds: called when that scene loads. A scene with no entry loads empty.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Folder that Resources.Load reads; the Resources folder beside the program by default.</summary>
        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Every line that Debug wrote.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Starts a fresh run: saves PlayerPrefs, destroys every object, sets time and input back to
        /// zero, reloads PlayerPrefs from disk and sets the static fields of the given assemblies
        /// back to their initial values, as a new start of the program would.
        /// </summary>
        public static void Reset(params Assembly[] reload)
        {
            PlayerPrefs.Flush();
            foreach (GameObject go in roots.ToArray()) Kill(go, false);
            roots.Clear(); behaviours.Clear(); pendingStart.Clear(); routines.Clear(); pendingDestroy.Clear();
            Scenes.Clear(); Log.Clear();
            pendingScene = null; pendingLoad = null; QuitRequested = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.Load();
            // A fixed seed makes every run draw the same random numbers, while Unity seeds its
            // generator differently at each start.
            Random.InitState(1);
            Resources.cache.Clear();
            foreach (Assembly a in reload) StaticReset.Run(a);
        }

        /// <summary>Runs one frame of 1/30 s (scaled by Time.timeScale).</summary>
        public static void Frame()
        {
            Time.Advance();
            RunStarts();
            // Behaviours update in the order they were added, and Unity's script execution order
            // and DefaultExecutionOrder settings are not applied.
            foreach (Behaviour b in behaviours.ToArray())
                if (b.live && b.started && b.updateCall != null) Call(b, b.updateCall);
            foreach (Behaviour b in behaviours.ToArray())
                if (b.live && b.started) (b as IEngineUpdate)?.EngineUpdate();
            RunCoroutines(false);
            foreach (Behaviour b in behaviours.ToArray())
                if (b.live && b.started && b.lateUpdateCall != null) Call(b, b.lateUpdateCall);
            RunCoroutines(true);
            RunDestroys();
            if (pendingScene != null) SceneManager.DoLoad();
            Input.EndFrame();
            // PlayerPrefs is written to disk every frame, where Unity writes it on Save or on
            // quit.
            PlayerPrefs.Flush();
        }

        public static void Frames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Frame(); }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds * 30f - 1e-4)); }

        /// <summary>Presses a key: Input.GetKeyDown answers true in the next frame, which this runs.</summary>
        public static void Key(KeyCode key)
        {
            Input.Press(key);
            Frame();
        }

        /// <summary>Clicks an active object as the event system would, then runs a frame.</summary>
        public static bool Click(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return false;
            // The pointer always reports the fixed point (480, 270) and no raycast picks the
            // target, so a covered object still gets the click, while Unity's event system hits
            // the topmost raycast target under the real pointer.
            var data = new PointerEventData { position = new Vector2(480, 270) };
            Bubble<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Bubble<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Bubble<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            Frame();
            return true;
        }

        /// <summary>Drags from the middle of the screen by (dx, dy) pixels in ten steps, one frame each.</summary>
        public static bool Drag(GameObject go, float dx, float dy)
        {
            if (!go || !go.activeInHierarchy) return false;
            var start = new Vector2(480, 270);
            var data = new PointerEventData { position = start };
            // OnBeginDrag is never sent, unlike Unity's event system, which calls
            // IBeginDragHandler before the first OnDrag.
            Bubble<IInitializePotentialDragHandler>(go, h => h.OnInitializePotentialDrag(data));
            for (int i = 1; i <= 10; i++)
            {
                Vector2 next = start + new Vector2(dx, dy) * (i / 10f);
                data.position = next;
                Bubble<IDragHandler>(go, h => h.OnDrag(data));
                Frame();
            }
            Bubble<IEndDragHandler>(go, h => h.OnEndDrag(data));
            Frame();
            return true;
        }

        /// <summary>
        /// The active object whose hierarchy path ends with the given path, e.g.
        /// "GunStorePagePanel/backBtn"; index picks among several such objects.
        /// </summary>
        public static GameObject Find(string pathEnd, int index = 0)
        {
            string want = "/" + pathEnd.Trim('/');
            return AllSceneObjects().Where(g => g.activeInHierarchy && ("/" + PathOf(g.transform)).EndsWith(want, StringComparison.Ordinal)).ElementAtOrDefault(index);
        }

        public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        /// <summary>Root objects of the scene, in order.</summary>
        public static IEnumerable<GameObject> Roots() { return roots.Where(r => !r.destroyed).ToList(); }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Walk(r.transform, list);
            return list;
        }

        /// <summary>An object and everything under it, parents first.</summary>
        internal static List<GameObject> Subtree(Transform t)
        {
            var list = new List<GameObject>();
            Walk(t, list);
            return list;
        }

        static void Walk(Transform t, List<GameObject> list)
        {
            if (t.gameObject.destroyed) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.m_Children.ToArray()) Walk(c, list);
        }

        static void Bubble<T>(GameObject go, Action<T> call) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers)
                {
                    try { call(h); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return;
            }
        }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static int RootIndex(GameObject go) { return roots.IndexOf(go); }

        // ---- components and activation ----

        internal static Component AddComponent(GameObject go, Type type, bool runLifecycle)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                go.m_Transform.isRect |= type == typeof(RectTransform);
                return go.m_Transform;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0, runLifecycle);
            if (typeof(UI.UIBehaviour).IsAssignableFrom(type) || type == typeof(Canvas)) go.m_Transform.isRect = true;
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.components.Add(c);
            Serializer.FillDefaults(c);
            if (c is Behaviour b)
            {
                Dictionary<string, MethodInfo> msgs = Messages(type);
                if (msgs.TryGetValue("Update", out MethodInfo u)) b.updateCall = (Action)Delegate.CreateDelegate(typeof(Action), b, u);
                if (msgs.TryGetValue("LateUpdate", out MethodInfo l)) b.lateUpdateCall = (Action)Delegate.CreateDelegate(typeof(Action), b, l);
                behaviours.Add(b);
                if (runLifecycle && go.activeInHierarchy) Activate(b);
            }
            return c;
        }

        /// <summary>Awake (once) and OnEnable for a behaviour on an active object.</summary>
        internal static void Activate(Behaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            }
            if (b.m_Enabled && !b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
                if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
            }
        }

        static void Deactivate(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            Send(b, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy) return;
            if (b.m_Enabled) Activate(b); else Deactivate(b);
        }

        /// <summary>Applies a change to the hierarchy, then sends OnDisable / Awake / OnEnable to what it switched.</summary>
        internal static void ChangeHierarchy(Transform root, Action change)
        {
            var before = new List<KeyValuePair<GameObject, bool>>();
            Snapshot(root, before);
            change();
            foreach (var pair in before)
            {
                GameObject go = pair.Key;
                if (go.destroyed) continue;
                bool now = go.activeInHierarchy;
                if (pair.Value && !now)
                {
                    foreach (Component c in go.components.ToArray())
                        if (c is Behaviour b) Deactivate(b);
                    StopRoutines(go);
                }
                else if (!pair.Value && now)
                {
                    foreach (Component c in go.components.ToArray())
                        if (c is Behaviour b && go.activeInHierarchy) Activate(b);
                }
            }
        }
        static void Snapshot(Transform t, List<KeyValuePair<GameObject, bool>> list)
        {
            list.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.activeInHierarchy));
            foreach (Transform c in t.m_Children) Snapshot(c, list);
        }

        /// <summary>Brings a new object (and its children) into the scene: Awake and OnEnable where active.</summary>
        internal static void Awaken(Transform t)
        {
            foreach (GameObject go in Subtree(t))
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && go.activeInHierarchy) Activate(b);
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                Behaviour b = pendingStart[0];
                pendingStart.RemoveAt(0);
                if (b.destroyed || b.started) continue;
                if (!b.live) continue;
                b.started = true;
                Send(b, "Start");
            }
        }

        internal static Dictionary<string, MethodInfo> Messages(Type type)
        {
            if (messageCache.TryGetValue(type, out var found)) return found;
            var map = new Dictionary<string, MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.GetParameters().Length == 0 && !map.ContainsKey(m.Name)) map[m.Name] = m;
            messageCache[type] = map;
            return map;
        }

        /// <summary>Calls a message such as Awake or OnApplicationQuit; an exception is logged and the loop goes on.</summary>
        internal static void Send(Behaviour b, string message)
        {
            if (!Messages(b.GetType()).TryGetValue(message, out MethodInfo m)) return;
            try
            {
                object r = m.Invoke(b, null);
                if (r is IEnumerator e && message == "Start" && b is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void Call(Behaviour b, Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            var due = pendingDestroy.Where(p => p.Value <= Time.time + 1e-5f).ToList();
            pendingDestroy.RemoveAll(p => due.Contains(p));
            foreach (var p in due) if (p.Key) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go) Kill(go, true);
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b)
                {
                    if (b.gameObject.activeInHierarchy) Deactivate(b);
                    if (b.awoken) Send(b, "OnDestroy");
                    behaviours.Remove(b);
                    if (b is MonoBehaviour mb) foreach (Coroutine r in mb.coroutines.ToArray()) r.Stop();
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void Kill(GameObject go, bool messages)
        {
            if (go.destroyed) return;
            List<GameObject> all = Subtree(go.transform);
            if (messages)
            {
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b) Deactivate(b);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
            }
            Transform p = go.transform.m_Parent;
            if (p != null) p.m_Children.Remove(go.transform);
            else roots.Remove(go);
            foreach (GameObject g in all)
            {
                StopRoutines(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is Behaviour b) behaviours.Remove(b);
                }
                g.destroyed = true;
            }
        }

        /// <summary>Destroys every root object that is not kept across loads (a scene load).</summary>
        internal static void ClearScene()
        {
            foreach (GameObject go in roots.ToArray())
                if (!go.dontDestroy) Kill(go, true);
        }

        internal static void Quit()
        {
            QuitRequested = true;
            foreach (Behaviour b in behaviours.ToArray()) if (b.awoken) Send(b, "OnApplicationQuit");
            PlayerPrefs.Flush();
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            owner.coroutines.Add(c);
            routines.Add(c);
            c.Step();
            return c;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) { routines.Remove(c); continue; }
                if (c.Ready(endOfFrame)) c.Step();
                if (c.done) routines.Remove(c);
            }
        }

        static void StopRoutines(GameObject go)
        {
            foreach (Component comp in go.components)
                if (comp is MonoBehaviour mb)
                    foreach (Coroutine c in mb.coroutines.ToArray()) c.Stop();
        }
    }

    /// <summary>
    /// Sets the static fields of an assembly back to their initial values, as a new start does:
    /// the values are read the first time, before the program has run, and put back after that.
    /// </summary>
    static class StaticReset
    {
        static readonly Dictionary<Assembly, List<KeyValuePair<FieldInfo, object>>> initial = new Dictionary<Assembly, List<KeyValuePair<FieldInfo, object>>>();

        internal static void Run(Assembly a)
        {
            if (initial.TryGetValue(a, out var values))
            {
                foreach (var v in values) v.Key.SetValue(null, v.Value);
                return;
            }
            values = new List<KeyValuePair<FieldInfo, object>>();
            var done = new HashSet<Type>();
            foreach (Type t in a.GetTypes())
                for (Type x = t; x != null && (x.Assembly == a || x.IsGenericType); x = x.BaseType)
                {
                    if (x.ContainsGenericParameters || !done.Add(x)) continue;
                    foreach (FieldInfo f in x.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) values.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
                }
            initial[a] = values;
        }
    }

    internal interface IEngineUpdate { void EngineUpdate(); }
}
