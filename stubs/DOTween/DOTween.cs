// Stand-in for DOTween (DG.Tweening): tweens and sequences that interpolate on the frame clock, driven
// each frame by an updater object ("[DOTween]") in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad }

    /// <summary>A tween or sequence: delay, loops, play state; positioned by time within one loop.</summary>
    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal float delay, elapsed;
        internal int loops = 1, loopsDone;
        internal bool autoKill = true, playing = true, complete;
        internal abstract float Duration { get; }
        /// <summary>Puts the tween at time t of the current loop (0..Duration).</summary>
        internal abstract void Goto(float t);
        internal abstract void Rewind();

        /// <summary>Advances a top-level tween by dt; true once it is done and leaves the update list.</summary>
        internal bool Step(float dt)
        {
            if (!playing || complete) return false;
            if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
            elapsed += dt;
            while (true)
            {
                if (elapsed < Duration) { Goto(elapsed); return false; }
                Goto(Duration);
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops) break;
                elapsed -= Duration;
                Rewind();
                if (Duration <= 0) return false;
            }
            complete = true;
            onComplete?.Invoke();
            return autoKill;
        }

        public void Play() { playing = true; }
        public void PlayForward() { playing = true; }
        public void Pause() { playing = false; }
    }

    /// <summary>Moves one value from where it is when the tween starts to an end value.</summary>
    public sealed class Tweener : Tween
    {
        readonly UnityEngine.Object m_target;
        readonly float m_duration;
        readonly Func<Action<float>> m_start;
        Action<float> m_apply;
        internal Ease ease = Ease.OutQuad;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> start)
        {
            m_target = target; m_duration = duration; m_start = start;
        }
        internal override float Duration { get { return m_duration; } }
        internal override void Rewind() { if (m_apply != null && m_target) m_apply(0); }
        internal override void Goto(float t)
        {
            if (!m_target) return;   // the target was destroyed: nothing to move
            if (m_apply == null) m_apply = m_start();
            float p = m_duration > 0 ? Mathf.Clamp01(t / m_duration) : 1f;
            switch (ease)
            {
                case Ease.InQuad: p = p * p; break;
                case Ease.OutQuad: p = -p * (p - 2); break;
                case Ease.InOutQuad: p = p < 0.5f ? 2 * p * p : -1 + (4 - 2 * p) * p; break;
            }
            m_apply(p);
        }
    }

    /// <summary>Tweens and callbacks placed on a time line; Append puts them after the end, Join beside the last.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool done; }
        readonly List<Item> m_items = new List<Item>();
        float m_duration, m_lastAt;

        internal override float Duration { get { return m_duration; } }

        Sequence Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null) { DOTween.s_tweens.Remove(tween); m_duration = Math.Max(m_duration, at + tween.Duration); }
            m_items.Add(new Item { at = at, tween = tween, callback = callback });
            m_lastAt = at;
            return this;
        }

        public Sequence Append(Tween t) { return Add(m_duration, t, null); }
        public Sequence Join(Tween t) { return Add(m_lastAt, t, null); }
        public Sequence AppendCallback(TweenCallback callback) { return Add(m_duration, null, callback); }
        public Sequence AppendInterval(float interval) { m_duration += interval; return this; }

        /// <summary>Back to the loop's start: in reverse order, so the earliest tween's start value wins.</summary>
        internal override void Rewind()
        {
            for (int n = m_items.Count - 1; n >= 0; n--)
            {
                var i = m_items[n];
                i.done = false;
                i.tween?.Rewind();
            }
        }
        internal override void Goto(float t)
        {
            foreach (var i in m_items.ToArray())
            {
                if (i.done || t < i.at) continue;
                if (i.callback != null) { i.done = true; i.callback(); continue; }
                // Ends by the same sum that placed the next item, so float rounding cannot run it past that item.
                bool end = t >= i.at + i.tween.Duration;
                i.tween.Goto(end ? i.tween.Duration : t - i.at);
                if (end) { i.done = true; i.tween.onComplete?.Invoke(); }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_tweens = new List<Tween>();
        static Updater s_updater;

        internal static T Add<T>(T t) where T : Tween
        {
            if (!s_updater)
            {
                s_tweens.Clear();   // the engine was reset: tweens of the old scene go with their updater
                var go = new GameObject("[DOTween]");
                s_updater = go.AddComponent<Updater>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            s_tweens.Add(t);
            return t;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal sealed class Updater : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in s_tweens.ToArray())
                    if (t.Step(Time.deltaTime)) s_tweens.Remove(t);
            }
        }
    }

    /// <summary>
    /// A tween set up on a component (prefab fields) and made at Start: moves or scales its transform, or
    /// fades its Graphic; DOPause and DOPlay pause and resume it.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { None, Move, Scale, Fade }
        public AnimationType animationType;
        public float duration = 1, delay, endValueFloat;
        public Vector3 endValueV3;
        public int loops = 1;
        public bool autoPlay = true, autoKill = true;
        public Tween tween;

        void Start()
        {
            switch (animationType)
            {
                case AnimationType.Move: tween = transform.DOMove(endValueV3, duration); break;
                case AnimationType.Scale: tween = transform.DOScale(endValueFloat, duration); break;
                case AnimationType.Fade: tween = GetComponent<Graphic>().DOFade(endValueFloat, duration); break;
                default: return;
            }
            tween.SetDelay(delay).SetLoops(loops).SetAutoKill(autoKill);
            if (!autoPlay) tween.Pause();
        }

        public void DOPlay() { tween?.Play(); }
        public void DOPause() { tween?.Pause(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t is Tweener tw) tw.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
    }

    /// <summary>The shortcuts the game calls on transforms and UI graphics.</summary>
    public static class ShortcutExtensions
    {
        static Tweener Make(UnityEngine.Object target, float duration, Func<Action<float>> start)
        {
            return DOTween.Add(new Tweener(target, duration, start));
        }
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () => { var a = target.localScale; var b = new Vector3(endValue, endValue, endValue); return p => target.localScale = Vector3.LerpUnclamped(a, b, p); });
        }
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () => { var a = target.position; return p => target.position = Vector3.LerpUnclamped(a, endValue, p); });
        }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float a = target.localPosition.y;
                return p => { var v = target.localPosition; v.y = Mathf.LerpUnclamped(a, endValue, p); target.localPosition = v; };
            });
        }
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Make(target, duration, () => { float a = target.color.a; return p => { var c = target.color; c.a = Mathf.LerpUnclamped(a, endValue, p); target.color = c; }; });
        }
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return Make(target, duration, () => { float a = target.fillAmount; return p => target.fillAmount = Mathf.LerpUnclamped(a, endValue, p); });
        }
    }
}
