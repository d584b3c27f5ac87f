// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene changes over Assets/Scenes.json.
// An async load stops at progress 0.9 until allowSceneActivation, then activates on a later frame.
// UnityEvents: their serialized (persistent) calls.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.s_activeScene }; }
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

    /// <summary>The listeners set in the editor (serialized).</summary>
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

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke() { InvokePersistent(null); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) { InvokePersistent(arg0); }
    }
}
