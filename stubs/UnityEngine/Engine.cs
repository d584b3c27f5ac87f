// Stand-in for the Unity engine (UnityEngine): the frame loop the host runs. A fixed step of 1/60 s
// per frame; MonoBehaviour life cycle, coroutines, Invoke, delayed Destroy and scene changes as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float FrameTime = 1f / 60f;
        internal static int s_frame;
        internal static float s_time, s_timeScale = 1f;
        internal static bool s_quit;
        internal static bool CreatingAssets;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> s_invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float at)> s_destroys = new List<(Object, float)>();
        static readonly List<Func<bool>> s_tickers = new List<Func<bool>>();

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static void Unregister(GameObject go) { s_objects.Remove(go); }
        internal static List<GameObject> SceneObjects() { return s_objects.Where(g => !g.m_destroyed).ToList(); }

        /// <summary>Polled at the start of each frame until it returns true (async operations use this).</summary>
        internal static void AddTicker(Func<bool> ticker) { lock (s_tickers) s_tickers.Add(ticker); }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            s_frame++;
            s_time += FrameTime * s_timeScale;
            Func<bool>[] tickers;
            lock (s_tickers) tickers = s_tickers.ToArray();
            foreach (var t in tickers)
            {
                bool done;
                try { done = t(); } catch (Exception e) { Debug.LogException(e); done = true; }
                if (done) lock (s_tickers) s_tickers.Remove(t);
            }
            var behaviours = Behaviours();
            foreach (var b in behaviours)
                if (!b.m_started && b.isActiveAndEnabled) { b.m_started = true; Invoke(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, just before Update, on the same 1/60 s
            // step. Unity runs it on its own fixed timestep (0.02 s by default), so it can run
            // zero, one or several times in a rendered frame.
            foreach (var b in behaviours) if (b.m_started && b.isActiveAndEnabled) Invoke(b, "FixedUpdate");
            foreach (var b in behaviours) if (b.m_started && b.isActiveAndEnabled) Invoke(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (var b in behaviours) if (b.m_started && b.isActiveAndEnabled) Invoke(b, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in s_destroys.ToArray())
                if (d.at <= s_time) { s_destroys.Remove(d); if (d.obj) DestroyNow(d.obj); }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in s_objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.m_components) if (c is MonoBehaviour mb && !mb.m_destroyed) list.Add(mb);
            return list;
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj is GameObject || obj is Component) s_destroys.Add((obj, s_time + t));
            else obj.m_destroyed = true;
        }
        internal static void DestroyNow(Object obj) { if (!obj.m_destroyed) obj.OnDestroyNow(); }

        // ---- reflection helpers -------------------------------------------------------------

        static readonly Dictionary<(Type, string, bool), MethodInfo> s_methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            var key = (type, name, arg != null);
            lock (s_methods)
            {
                if (s_methods.TryGetValue(key, out var found)) return found;
                MethodInfo zero = null, one = null;
                for (var t = type; t != null && (zero == null || one == null); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition) continue;
                        var ps = m.GetParameters();
                        if (ps.Length == 0 && zero == null) zero = m;
                        else if (ps.Length == 1 && one == null && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
                    }
                return s_methods[key] = arg != null ? one ?? zero : zero ?? one;
            }
        }

        /// <summary>Calls a life-cycle message if the object has it; exceptions are logged as Unity does.</summary>
        internal static void Invoke(Object target, string message)
        {
            var m = FindMethod(target.GetType(), message, null);
            if (m == null || m.GetParameters().Length != 0) return;
            var ret = Call(target, m, null);
            if (ret is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        // ---- coroutines ---------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { m_owner = owner, m_root = routine, m_method = method };
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in s_coroutines.ToArray())
                if (c.m_owner == (object)owner && match(c)) { c.m_done = true; s_coroutines.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            while (!c.m_done)
            {
                var top = c.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.m_done) return;
                if (!moved)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { c.m_stack.Push(nested); continue; }
                c.m_wait = cur;
                c.m_waitFrame = s_frame;
                if (cur is WaitForSeconds ws) c.m_waitUntil = s_time + ws.m_Seconds;
                return;
            }
        }

        static void Finish(Coroutine c) { c.m_done = true; s_coroutines.Remove(c); }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in s_coroutines.ToArray())
            {
                if (c.m_done) continue;
                if (!c.m_owner || !c.m_owner.gameObject.activeInHierarchy) { Finish(c); continue; }
                var w = c.m_wait;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (w is WaitForSeconds) ready = s_time >= c.m_waitUntil - 1e-5f && s_frame > c.m_waitFrame;
                else if (w is Coroutine co) ready = co.m_done;
                else if (w is AsyncOperation op) ready = op.isDone;
                else ready = s_frame > c.m_waitFrame;
                if (ready) { c.m_wait = null; Advance(c); }
            }
        }

        // ---- Invoke -------------------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            s_invokes.Add((owner, method, s_time + time));
        }
        internal static void CancelInvoke(MonoBehaviour owner)
        {
            s_invokes.RemoveAll(i => i.owner == (object)owner);
        }
        static void RunInvokes()
        {
            foreach (var inv in s_invokes.ToArray())
            {
                if (!inv.owner) { s_invokes.Remove(inv); continue; }
                if (inv.at > s_time + 1e-5f) continue;
                s_invokes.Remove(inv);
                Invoke(inv.owner, inv.method);
            }
        }

        // ---- scenes -------------------------------------------------------------------------

        internal class SceneEntry { public string name; public string[] scripts; }
        static List<SceneEntry> s_scenes;

        internal static string s_activeScene = "";

        internal static List<SceneEntry> Scenes
        {
            get
            {
                if (s_scenes == null)
                {
                    var json = File.ReadAllText(Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Scenes.json"));
                    s_scenes = System.Text.Json.JsonSerializer.Deserialize<List<SceneEntry>>(json,
                        new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
                }
                return s_scenes;
            }
        }

        internal static int SceneIndex(string name)
        {
            int i = Scenes.FindIndex(s => s.name == name || Path.GetFileNameWithoutExtension(s.name) == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }

        /// <summary>Destroys what is not DontDestroyOnLoad and creates the scene's root object with its scripts.</summary>
        public static void LoadSceneNow(string name)
        {
            // The load finishes within this call and builds one root object, named after the
            // entry, with the listed scripts added. Unity's SceneManager.LoadScene loads on the
            // next frame and creates the scene's saved objects.
            int index = SceneIndex(name);
            var entry = Scenes[index];
            foreach (var go in SceneObjects())
                if (go.transform.parent == null && !go.m_dontDestroy) DestroyNow(go);
            s_activeScene = entry.name;
            var root = new GameObject(entry.name);
            root.SetActive(false);
            foreach (var script in entry.scripts ?? new string[0])
            {
                var type = FindType(script);
                if (type == null) Debug.LogError("The script '" + script + "' of scene " + entry.name + " is missing");
                else root.AddComponent(type);
            }
            root.SetActive(true);
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(name);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>Application quit: OnApplicationQuit to every behaviour, then every object is destroyed.</summary>
        internal static void Shutdown()
        {
            foreach (var b in Behaviours()) Invoke(b, "OnApplicationQuit");
            foreach (var go in SceneObjects()) if (go.transform.parent == null) DestroyNow(go);
            PlayerPrefs.Save();
        }

        /// <summary>Back to a fresh engine: every object destroyed, clocks at zero (tests start from here).</summary>
        public static void Reset()
        {
            foreach (var go in SceneObjects()) if (go.transform.parent == null) DestroyNow(go);
            s_objects.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroys.Clear();
            lock (s_tickers) s_tickers.Clear();
            s_frame = 0; s_time = 0; s_timeScale = 1; s_quit = false;
            s_activeScene = ""; s_scenes = null;
        }
    }
}
