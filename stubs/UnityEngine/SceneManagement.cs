// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene changes over Assets/Scenes.json.
// An async load stops at progress 0.9 until allowSceneActivation, then activates on a later frame.
// UnityEvents: serialized (persistent) calls, then listeners added at run time.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int m_index;
        public string name { get { return m_index < 0 ? "" : Engine.Scenes[m_index].name; } }
        public int buildIndex { get { return m_index; } }
        public bool isLoaded { get { return m_index >= 0 && m_index == Engine.s_activeIndex; } }
        public bool IsValid() { return m_index >= 0; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseSceneLoaded() { sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single); }

        public static int sceneCountInBuildSettings { get { return Engine.Scenes.Count; } }
        public static Scene GetActiveScene() { return new Scene { m_index = Engine.s_activeIndex }; }

        /// <summary>The change takes effect at the end of the current frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) { Engine.SceneIndex(sceneName); Engine.s_pendingScene = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { Engine.s_pendingScene = Engine.Scenes[sceneBuildIndex].name; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(Engine.Scenes[sceneBuildIndex].name); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.SceneIndex(sceneName);
            var op = new AsyncOperation();
            Engine.AddTicker(() =>
            {
                if (op.m_progress < 0.9f) { op.m_progress = 0.9f; return false; }
                if (!op.allowSceneActivation) return false;
                Engine.LoadSceneNow(sceneName);
                op.Complete();
                return true;
            });
            return op;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>The listeners set in the editor (serialized), called before those added at run time.</summary>
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        internal void InvokePersistent(object arg)
        {
            foreach (var c in m_PersistentCalls)
            {
                // A call on a destroyed target, or to a method it lacks, is skipped.
                var m = c.m_Target ? Engine.FindMethod(c.m_Target.GetType(), c.m_MethodName, arg) : null;
                if (m != null) Engine.Call(c.m_Target, m, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
        }
    }

    /// <summary>A method of a target object, by name: with the event's argument when it takes one.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;
    }

    /// <summary>A list of listeners invoked in the order they were added.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] UnityAction m_calls;
        public void AddListener(UnityAction call) { m_calls += call; }
        public void RemoveListener(UnityAction call) { m_calls -= call; }
        public void RemoveAllListeners() { m_calls = null; }
        public void Invoke() { InvokePersistent(null); m_calls?.Invoke(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] UnityAction<T0> m_calls;
        public void AddListener(UnityAction<T0> call) { m_calls += call; }
        public void RemoveListener(UnityAction<T0> call) { m_calls -= call; }
        public void RemoveAllListeners() { m_calls = null; }
        public void Invoke(T0 arg0) { InvokePersistent(arg0); m_calls?.Invoke(arg0); }
    }
}
