// Stand-in for the Unity 4 engine (not Unity's code): the frame loop, scene loading and the small
// host-facing part (register the build list, load a scene, run frames or seconds, press an input,
// list and clear PlayerPrefs, reset everything between tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static object pendingLevel;
        static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Every printed line: print, Debug.Log, level loads and the stand-ins' lines.</summary>
        public static readonly List<string> Lines = new List<string>();
        /// <summary>The URLs that Application.OpenURL was given.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; internal set; }
        /// <summary>Plug-in stand-ins clear their own static state on this.</summary>
        internal static event Action Resetting;

        public static void Log(string line) { Lines.Add(line); Console.WriteLine(line); }

        public static void Register(params (string name, Action build)[] scenes) => buildList.AddRange(scenes);

        public static void Load(object level) { pendingLevel = level; LoadPending(); }

        public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--) Frame(); }

        public static void Press(string input) => Input.pending.Add(input);

        /// <summary>An object by name or path, active or not.</summary>
        public static GameObject Find(string nameOrPath)
        {
            string[] parts = nameOrPath.Split('/', 2);
            var go = objects.FirstOrDefault(o => o.name == parts[0] && (parts.Length == 1 || o.transform.parent == null));
            return parts.Length == 1 || go == null ? go : go.transform.Find(parts[1])?.gameObject;
        }

        public static IReadOnlyList<Component> Components(GameObject go) => go.components;
        public static IReadOnlyList<Transform> Children(Transform t) => t.children;

        public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.values;
        public static void ClearPrefs() => PlayerPrefs.values.Clear();

        public static void Reset()
        {
            objects.Clear(); doomed.Clear(); routines.Clear(); buildList.Clear(); Lines.Clear(); OpenedUrls.Clear();
            pendingLevel = null; QuitRequested = false; building = false;
            Time.frameCount = 0; Time.elapsed = 0; Time.timeScale = 1; Input.pending.Clear(); Input.down.Clear(); ClearPrefs();
            Application.platform = RuntimePlatform.Android; Application.loadedLevel = 0; Application.loadedLevelName = "";
            Random.Source = new System.Random(1);
            Resetting?.Invoke();
        }

        public static void Frame()
        {
            Time.frameCount++;
            // Time here moves by exactly a sixtieth of a second per frame, scaled by timeScale,
            // while Unity advances time by the real time that passed.
            Time.elapsed += Time.timeScale / 60.0;
            Input.BeginFrame();
            foreach (var b in Live()) if (!b.started && Ready(b)) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate and the physics step run once per frame here, and only when
                // timeScale is above zero. Unity runs them on their own fixed timestep, so a frame
                // can have none or several of them.
                foreach (var b in Live()) if (b.started && Ready(b)) Call(b, "FixedUpdate");
                Physics.Step();
            }
            foreach (var b in Live()) if (b.started && Ready(b)) Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (r.frame == Time.frameCount) continue;
                r.www?.Wait();
                if (Time.time >= r.wakeAt) Step(r);
            }
            foreach (var b in Live()) if (b.started && Ready(b)) Call(b, "OnGUI");
            foreach (var d in doomed.Where(d => d.at <= Time.time + 1e-6).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
            LoadPending();
        }

        static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        static bool Ready(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void LoadPending()
        {
            if (pendingLevel == null) return;
            object level = pendingLevel;
            pendingLevel = null;
            int index = level is int i ? i : buildList.FindIndex(s => s.name == (string)level);
            if (index < 0 || index >= buildList.Count) { Debug.LogError("Level '" + level + "' is not in the build list"); return; }
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) DestroyNow(o);
            Application.loadedLevel = index;
            Application.loadedLevelName = buildList[index].name;
            Log("[Engine] loaded level " + index + " " + buildList[index].name);
            building = true;
            try { buildList[index].build(); } finally { building = false; }
            // As Unity deserialises the whole scene before any Awake.
            foreach (var o in objects.Where(o => o.activeInHierarchy).ToList())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) if (!b.awake) Wake(b);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awake) { b.awake = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        // The object's subtree has just become active or inactive in the hierarchy.
        internal static void Activation(GameObject go, bool nowActive)
        {
            if (building) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (nowActive) Wake(b);
                else if (b.awake && b.enabled) Call(b, "OnDisable");
            foreach (var child in go.transform.children.ToList()) if (child.gameObject.active) Activation(child.gameObject, nowActive);
        }

        internal static T Hidden<T>() where T : MonoBehaviour, new()
        {
            var found = objects.Where(o => o.keep).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
            if (found != null) return found;
            var go = new GameObject(typeof(T).Name) { keep = true };
            return go.AddComponent<T>();
        }

        internal static void DestroyAt(Object obj, float seconds) { if (obj) doomed.Add((obj, Time.time + seconds)); }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && b.awake && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            // Passing a Transform here destroys its whole GameObject and subtree. Unity refuses to
            // destroy a Transform component and logs an error instead.
            var go = (obj as Transform)?.gameObject ?? (GameObject)obj;
            if (go.activeInHierarchy) Activation(go, false);
            go.transform.parent?.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name, 0);
            // As in Unity, an exception in a script is logged and the frame goes on.
            try { if (m != null && m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine) StartRoutine(b, routine); }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " in " + b.GetType().Name + "." + name); }
        }

        // A coroutine resumes in a later frame than the one it last ran in.
        sealed class Routine { public MonoBehaviour owner; public IEnumerator body; public double wakeAt; public WWW www; public int frame; }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            r.frame = Time.frameCount;
            try { if (!r.body.MoveNext()) { routines.Remove(r); return; } }
            catch (Exception e) { routines.Remove(r); Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + r.owner.GetType().Name); return; }
            r.www = r.body.Current as WWW;
            r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds - 1e-6 : 0;
        }
    }
}
