// Stand-in for DOTween (DG.Tweening): tweens, sequences, eases, loops and callbacks, advanced on the
// engine loop (EngineLoop.OnUpdate) with Time.deltaTime, or Time.unscaledDeltaTime after SetUpdate(true).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Unset (a field never set) plays as the default ease, OutQuad.
    public enum Ease { Unset, Linear, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear, CatmullRom }

    public enum RotateMode { Fast, FastBeyond360 }

    public enum ScrambleMode { None }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool unscaled;
        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal bool completed;
        internal bool nested;
        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        // Whole length on the tween's own timeline, delay included.
        internal float Span
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        internal abstract void Startup();

        internal abstract void Apply(float k);

        public bool IsPlaying()
        {
            return active && playing && !completed;
        }

        // Kill(true) first sends the tween to its end, so the target lands there and OnComplete runs.
        public void Kill(bool complete = false)
        {
            if (!active)
            {
                return;
            }
            if (complete && loops >= 0)
            {
                Goto(Span);
            }
            active = false;
        }

        // Puts the tween at `time` on its own timeline: starts it after the delay, applies the eased
        // value of the current loop, and completes it at the end.
        internal void Goto(float time)
        {
            if (!active || completed)
            {
                return;
            }
            if (target is UnityEngine.Object o && o == null)
            {
                active = false;
                return;
            }
            elapsed = time;
            if (time < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
                if (!active)
                {
                    return;
                }
            }
            float t = time - delay;
            bool done = loops >= 0 && t >= duration * loops;
            int loop;
            float local;
            if (done || duration <= 0f)
            {
                loop = Math.Max(loops, 1) - 1;
                local = duration;
            }
            else
            {
                loop = (int)(t / duration);
                local = t - loop * duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                local = duration - local;
            }
            Apply(Eased(duration > 0f ? local / duration : 1f));
            if (!active)
            {
                return;
            }
            onUpdate?.Invoke();
            if (done && active)
            {
                completed = true;
                onComplete?.Invoke();
                if (!nested)
                {
                    active = false;
                }
            }
        }

        float Eased(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InBack:
                    return t * t * ((s + 1f) * t - s);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                default:
                    return t * (2f - t);
            }
        }
    }

    // A tween of one value: `startup` reads the start value when the tween begins and returns the
    // setter that writes the value at eased progress k (0 = start, 1 = end).
    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            DOTween.Add(this);
        }

        internal override void Startup()
        {
            apply = startup();
        }

        internal override void Apply(float k)
        {
            apply(k);
        }
    }

    public sealed class Sequence : Tween
    {
        class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Item> items = new List<Item>();
        float lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.Add(this);
        }

        public Sequence Append(Tween t)
        {
            return Add(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Add(lastStart, t);
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        Sequence Add(float at, Tween t)
        {
            t.nested = true;
            lastStart = at;
            items.Add(new Item { at = at, tween = t });
            duration = Math.Max(duration, at + t.Span);
            return this;
        }

        internal override void Startup()
        {
        }

        // Children start when the playhead reaches them (reading their start values then);
        // at the end every child is sent to its own end.
        internal override void Apply(float k)
        {
            float pos = k >= 1f ? float.PositiveInfinity : k * duration;
            foreach (Item item in items)
            {
                if (pos < item.at)
                {
                    continue;
                }
                if (item.tween != null)
                {
                    // A child that has completed ignores later Goto calls, so in a looping or yoyo
                    // sequence the children stay at their end after the first pass; DOTween
                    // replays them on every loop.
                    item.tween.Goto(Math.Min(pos - item.at, item.tween.Span));
                }
                else if (!item.fired)
                {
                    // fired is never cleared, so a callback runs once for the sequence's whole
                    // life and stays silent on later loops, unlike DOTween, which calls it on each
                    // loop.
                    item.fired = true;
                    item.callback();
                }
                if (!active)
                {
                    return;
                }
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float from = getter();
                return k => setter(from + (endValue - from) * k);
            });
        }

        public static Tweener To(Func<int> getter, Action<int> setter, int endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                int from = getter();
                return k => setter((int)Math.Round(from + (endValue - from) * k));
            });
        }

        public static Tweener To(Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                Color from = getter();
                return k => setter(from + (endValue - from) * k);
            });
        }

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.OnUpdate += Update;
                EngineLoop.OnReset += Reset;
            }
            tweens.Add(t);
        }

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                // Matches only by reference to the target, since tweens here have no ids, and
                // skips tweens inside sequences; DOTween's Kill also matches a tween's id.
                if (t.active && !t.nested && ReferenceEquals(t.target, target))
                {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }

        static void Reset()
        {
            foreach (Tween t in tweens)
            {
                t.active = false;
            }
            tweens.Clear();
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && !t.nested && t.playing)
                {
                    t.Goto(t.elapsed + (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
                }
            }
            tweens.RemoveAll(t => !t.active || t.nested);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        // true: runs on unscaled time, so it plays while the time scale is zero.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.playing = true;
            return t;
        }
    }
}
