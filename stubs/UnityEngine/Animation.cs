// Stand-in for the Unity engine (UnityEngine): Animator, which plays the states (clips) of its controller on
// the frame clock and fires the clips' animation events through SendMessage; AnimationCurve and Keyframe.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        AnimationClip m_clip;
        float m_time;
        bool m_entered;
        int m_version;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; Enter(Default()); }
        }

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }

        void Awake() { Engine.AddTicker(() => { if (m_destroyed) return true; if (isActiveAndEnabled) Advance(Time.deltaTime * speed); return false; }); }
        /// <summary>As in Unity, an animator that is enabled again starts over in its default state.</summary>
        void OnEnable() { Enter(Default()); }

        AnimationClip[] Clips { get { return m_Controller != null ? m_Controller.animationClips : new AnimationClip[0]; } }
        AnimationClip Default() { var c = Clips; return c.Length > 0 ? c[0] : null; }
        AnimationClip Find(Func<AnimationClip, bool> match) { foreach (var c in Clips) if (c != null && match(c)) return c; return null; }
        void Enter(AnimationClip clip) { m_clip = clip; m_time = 0; m_entered = true; m_version++; }

        public bool HasState(int layerIndex, int stateID) { return layerIndex == 0 && Find(c => StringToHash(c.name) == stateID) != null; }

        public void Play(string stateName)
        {
            var clip = Find(c => c.name == stateName);
            if (clip == null) Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
            else Enter(clip);
        }

        public void SetBool(string name, bool value) { m_bools[name] = value; }

        /// <summary>Moves the state's time on; events passed on the way fire in order, a loop wraps.</summary>
        void Advance(float dt)
        {
            if (m_clip == null) return;
            int version = m_version;
            float from = m_entered ? -1f : m_time;
            m_entered = false;
            m_time += dt;
            float len = m_clip.length;
            while (m_clip.isLooping && len > 0 && m_time >= len)
            {
                if (!Fire(from, len, version)) return;
                m_time -= len;
                from = -1f;
            }
            if (m_time > len && !m_clip.isLooping) m_time = len;
            Fire(from, m_time, version);
        }

        bool Fire(float from, float to, int version)
        {
            var events = new List<AnimationEvent>(m_clip.events ?? new AnimationEvent[0]);
            events.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (var e in events)
            {
                if (e.time <= from || e.time > to) continue;
                if (m_destroyed || !isActiveAndEnabled) return false;
                gameObject.SendMessage(e.functionName, string.IsNullOrEmpty(e.stringParameter) ? null : e.stringParameter, SendMessageOptions.RequireReceiver);
                if (version != m_version) return false;   // an event handler changed the state
            }
            return true;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0; outTangent = 0; }
    }

    /// <summary>A Hermite curve through its keys, flat outside them.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * a.outTangent * dt
                     + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * b.inTangent * dt;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
