// Stand-in for DOTween (DG.Tweening): tweens and sequences, advanced by the engine stand-in each frame in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public enum Ease { Linear, InOutSine }

    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        /// <summary>
        /// Defaults to Linear here, while DOTween's default ease is OutQuad.
        /// </summary>
        internal Ease ease;
        internal TweenCallback onComplete;
        internal bool killed;

        /// <summary>Sets the values for a time within one loop.</summary>
        internal virtual void Goto(float time) { }

        /// <summary>Moves on by dt; true once the last loop is over (never with loops -1).</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            bool done = loops >= 0 && elapsed >= duration * loops;
            int loop = done ? Math.Max(loops - 1, 0) : duration > 0 ? (int)(elapsed / duration) : 0;
            float time = done ? duration : elapsed - loop * duration;
            Goto(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - time : time);
            return done;
        }

        public void Kill() { killed = true; }
    }

    public class Tweener : Tween
    {
        internal Action<float> apply;

        internal override void Goto(float time)
        {
            float t = duration > 0 ? time / duration : 1;
            if (ease == Ease.InOutSine) t = (float)(1 - Math.Cos(Math.PI * t)) / 2;
            apply(t);
        }

        /// <summary>The start value is read when the tween first plays.</summary>
        internal static Tweener To<T>(Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            bool started = false;
            T start = default(T);
            return DOTween.Add(new Tweener
            {
                duration = duration,
                apply = t =>
                {
                    if (!started) { start = get(); started = true; }
                    set(lerp(start, end, t));
                }
            });
        }
    }

    public class Sequence : Tween
    {
        List<Tween> parts = new List<Tween>();
        List<float> starts = new List<float>();

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            parts.Add(t);
            starts.Add(duration);
            // Only one loop of a part counts toward the sequence's length here, whereas DOTween
            // also counts a nested tween's loops.
            duration += t.duration;
            return this;
        }

        /// <summary>Each part reached by the time plays to it, in order, so the latest reached part sets the value.</summary>
        internal override void Goto(float time)
        {
            // The sequence's own ease and SetEase are ignored here, unlike DOTween, which eases
            // the sequence as a whole.
            for (int i = 0; i < parts.Count; i++)
                if (time >= starts[i]) parts[i].Goto(Math.Min(time - starts[i], parts[i].duration));
        }
    }

    public static class DOTween
    {
        static List<Tween> playing = new List<Tween>();

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T t) where T : Tween
        {
            playing.Add(t);
            return t;
        }

        internal static void Remove(Tween t) { playing.Remove(t); }

        internal static void Tick(float dt)
        {
            foreach (Tween t in playing.ToArray())
            {
                if (!t.killed && !t.Advance(dt)) continue;
                playing.Remove(t);
                if (!t.killed && t.onComplete != null) t.onComplete();
            }
        }

        internal static void Clear() { playing.Clear(); }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            // The delay runs in scaled time here, because Tick gets Time.deltaTime, whereas
            // DOTween's DelayedCall ignores the time scale by default.
            return DOTween.Add(new Tween { duration = delay, onComplete = callback });
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>-1 loops forever; Yoyo plays alternate loops backward.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return Tweener.To(() => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return Tweener.To(() => target.color, c => target.color = c, endValue, duration, Color.Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.To(() => target.localScale, s => target.localScale = s, endValue, duration, Vector3.Lerp);
        }
    }
}
