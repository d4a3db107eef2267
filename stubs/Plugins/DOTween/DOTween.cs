// Stand-in for DOTween (DG.Tweening) core: tweens, sequences, eases, settings and control extensions. Running tweens advance in DOTween.ManualUpdate, which the player loop calls each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear = 1, InSine = 2, OutSine = 3, InOutSine = 4, OutQuad = 6, OutCubic = 9, InOutCubic = 10, OutQuint = 15, InBack = 26, OutBack = 27, InOutBack = 28, OutBounce = 30 }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        public object target;
        public float timeScale = 1f;
        public TweenCallback onComplete, onStepComplete, onUpdate, onKill;
        internal bool active = true, isPlaying = true, autoKill = true, ignoreTimeScale, creationLocked, startedUp, isComplete, isSequenced;
        internal float duration, delay, elapsedDelay, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease easeType = Ease.OutQuad;

        internal float SpanInSequence => delay + duration * Math.Max(1, loops);
        internal virtual void Startup() { }
        internal abstract void Apply(float position);
        internal virtual void OnLoopRestart() { }
        internal virtual void Rewind() { isComplete = false; completedLoops = 0; elapsed = 0; if (startedUp) Apply(0); }
        internal bool TargetDead => target is UnityEngine.Object o && o == null;

        // Goes to time e (past the delay) over all loops; true when this call completes the tween.
        internal bool Goto(float e)
        {
            if (!startedUp) { startedUp = creationLocked = true; Startup(); }
            float d = duration;
            if (d <= 0f)
            {
                Apply(0f);
                DOTween.Fire(onUpdate);
                isComplete = true; completedLoops = Math.Max(1, loops);
                DOTween.Fire(onStepComplete); DOTween.Fire(onComplete);
                return true;
            }
            int idx = (int)(e / d);
            float pos = e - idx * d;
            bool end = loops >= 0 && idx >= loops;
            if (end) { idx = loops - 1; pos = d; }
            while (completedLoops < idx)
            {
                Render(completedLoops, d);
                completedLoops++;
                DOTween.Fire(onStepComplete);
                if (loopType == LoopType.Restart) OnLoopRestart();
            }
            Render(idx, pos);
            DOTween.Fire(onUpdate);
            if (!end) return false;
            isComplete = true; completedLoops = loops;
            DOTween.Fire(onStepComplete); DOTween.Fire(onComplete);
            return true;
        }

        void Render(int loopIndex, float pos) => Apply(loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? duration - pos : pos);

        internal void Advance(float dt)
        {
            if (!active || !isPlaying || isComplete) return;
            if (TargetDead) { DOTween.DoKill(this, false); return; }
            dt *= timeScale;
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            elapsed += dt;
            if (Goto(elapsed) && autoKill) DOTween.DoKill(this, true);
        }

        internal void Complete(bool withCallbacks)
        {
            if (!active || isComplete || loops < 0) return;
            bool old = DOTween.muteNested;
            DOTween.muteNested = !withCallbacks;
            try { elapsedDelay = delay; elapsed = duration * loops; Goto(elapsed); }
            finally { DOTween.muteNested = old; }
            if (autoKill) DOTween.DoKill(this, true);
        }
    }

    public abstract class Tweener : Tween
    {
        internal float Eased(float position) => DOTween.Evaluate(easeType, duration > 0 ? position / duration : 1f);
    }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; }
        readonly List<Item> items = new List<Item>();
        float lastInsertAt, lastRendered = -1f;

        internal Sequence() { easeType = Ease.Linear; }

        internal Sequence Insert(float at, Tween t)
        {
            if (t == null || !t.active || t.isSequenced || creationLocked) return this;
            DOTween.running.Remove(t);
            t.isSequenced = true;
            if (t.loops < 0) t.loops = 1;
            items.Add(new Item { at = at, tween = t });
            lastInsertAt = at;
            duration = Math.Max(duration, at + t.SpanInSequence);
            return this;
        }

        internal Sequence AddCallback(float at, TweenCallback cb)
        {
            if (!creationLocked) items.Add(new Item { at = at, callback = cb });
            return this;
        }

        internal void AddInterval(float interval) { if (!creationLocked) duration += interval; }
        internal float LastInsertAt => lastInsertAt;

        /// <summary>
        /// The sequence's own easeType is never used here: the raw position goes straight to the
        /// children, so SetEase on a Sequence has no effect in this stub, whereas DOTween eases a
        /// Sequence's whole timeline.
        /// </summary>
        internal override void Apply(float t)
        {
            foreach (var it in items.ToArray())
            {
                if (it.callback != null)
                {
                    if (it.at <= t && (it.at > lastRendered || (it.at == 0f && lastRendered < 0f)) && !DOTween.muteNested) DOTween.Fire(it.callback);
                    continue;
                }
                var c = it.tween;
                if (!c.active || c.isComplete || c.TargetDead) continue;
                float local = t - it.at - c.delay;
                if (local < 0f) continue;
                if (DOTween.muteNested)
                {
                    var cb = c.onComplete; c.onComplete = null;
                    try { c.Goto(local); } finally { c.onComplete = cb; }
                }
                else c.Goto(local);
            }
            lastRendered = t;
        }

        internal override void OnLoopRestart()
        {
            for (int i = items.Count - 1; i >= 0; i--) if (items[i].tween != null) items[i].tween.Rewind();
            lastRendered = -1f;
        }

        internal override void Rewind()
        {
            isComplete = false; completedLoops = 0; elapsed = 0;
            OnLoopRestart();
        }

        internal void KillChildren()
        {
            foreach (var it in items) if (it.tween != null) { it.tween.active = false; if (it.tween is Sequence s) s.KillChildren(); }
        }
    }

    public class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        internal static bool muteNested;

        public static Sequence Sequence() => Add(new Sequence());

        // Advances every running tween: scaled time, or unscaled for tweens that ignore the time scale.
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            // Every running tween advances here, whatever its update type; DOTween's own
            // ManualUpdate only updates tweens set to UpdateType.Manual.
            foreach (var t in running.ToArray())
            {
                if (!t.active || t.isSequenced) continue;
                try { t.Advance(t.ignoreTimeScale ? unscaledDeltaTime : deltaTime); }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning("DOTween ► a tween was killed after an error: " + e);
                    DoKill(t, false);
                }
            }
        }

        public static int KillAll(bool complete = false)
        {
            var list = running.ToArray();
            foreach (var t in list) TweenExtensions.Kill(t, complete);
            return list.Length;
        }

        internal static T Add<T>(T t) where T : Tween { running.Add(t); return t; }

        internal static void DoKill(Tween t, bool callbacks)
        {
            if (!t.active) return;
            t.active = false;
            running.Remove(t);
            if (t is Sequence s) s.KillChildren();
            if (callbacks) Fire(t.onKill);
        }

        internal static int ForTarget(object target, Action<Tween> action)
        {
            int n = 0;
            foreach (var t in running.ToArray())
                if (t.active && !t.isSequenced && ReferenceEquals(t.target, target)) { action(t); n++; }
            return n;
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { UnityEngine.Debug.LogWarning("DOTween ► an error inside a tween callback was taken care of: " + e); }
        }

        internal static TweenerCore<T1, T2, TOpt> To<T1, T2, TOpt>(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> toStart, Func<T2, T2, float, T1> lerp) where TOpt : struct
        {
            return Add(new TweenerCore<T1, T2, TOpt> { target = target, getter = getter, setter = setter, endValue = endValue, duration = duration, toStart = toStart, lerp = lerp });
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f, hp = MathF.PI / 2f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - MathF.Cos(t * hp);
                case Ease.OutSine: return MathF.Sin(t * hp);
                case Ease.InOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1f);
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
                case Ease.InOutCubic: t *= 2f; if (t < 1f) return 0.5f * t * t * t; t -= 2f; return 0.5f * (t * t * t + 2f);
                case Ease.OutQuint: t -= 1f; return t * t * t * t * t + 1f;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack: t *= 2f; if (t < 1f) return 0.5f * (t * t * ((s2 + 1f) * t - s2)); t -= 2f; return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return t;
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var s = DOTween.Sequence();
            s.AddInterval(delay);
            s.onStepComplete = callback;
            s.ignoreTimeScale = ignoreTimeScale;
            return s;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t) => s == null || !s.active ? s : s.Insert(s.duration, t);
        public static Sequence Join(this Sequence s, Tween t) => s == null || !s.active ? s : s.Insert(s.LastInsertAt, t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s == null || !s.active ? s : s.Insert(atPosition, t);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s == null || !s.active ? s : s.AddCallback(s.duration, callback);
        public static Sequence AppendInterval(this Sequence s, float interval) { if (s != null && s.active) s.AddInterval(interval); return s; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onComplete = action; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.active && !t.creationLocked) t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null && t.active) t.easeType = ease; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t == null || !t.active || t.creationLocked) return t;
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || !t.active || t.creationLocked) return t;
            t.loopType = loopType;
            return t.SetLoops(loops);
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.Complete(true);
            DOTween.DoKill(t, true);
        }

        public static void PlayForward(this Tween t) { if (t != null && t.active) t.isPlaying = true; }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            if (t == null || !t.active) return;
            if (changeDelayTo >= 0) t.delay = changeDelayTo;
            t.Rewind();
            t.elapsedDelay = includeDelay ? 0 : t.delay;
            t.isPlaying = true;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        public TPlugOptions plugOptions;
        internal Func<T1, T2> toStart;
        internal Func<T2, T2, float, T1> lerp;

        internal override void Startup() => startValue = toStart(getter());
        internal override void Apply(float position) => setter(lerp(startValue, endValue, Eased(position)));
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { public bool snapping; }
    public struct VectorOptions { public bool snapping; }
    public struct ColorOptions { public bool alphaOnly; }
    public struct QuaternionOptions { public RotateMode rotateMode; }
}
