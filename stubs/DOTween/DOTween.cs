// Stand-in for DOTween (DG.Tweening): tweens that move a value over the engine stand-in's frames.
// Durations are in seconds; SetUpdate(true) ignores Time.timeScale; OnComplete runs when the tween
// ends; DOKill stops the target's tweens; a tween whose target is destroyed stops quietly; a
// zero-duration tween sets its value at once and completes on the next tween update.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Frame's per-frame event drives the tweens kept in one list: each pass adds scaled or
    /// unscaled time, applies the progress capped at 1, and when the duration is reached marks the
    /// tween killed and runs its OnComplete, then drops the killed ones.
    /// </summary>
    public delegate void TweenCallback();

    public class Tween
    {
        internal Component target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal bool independentUpdate, killed;
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween() { Frame.onUpdate += Update; }

        internal static Tweener To(Component target, Action<float> apply, float duration)
        {
            Tweener t = new Tweener { target = target, apply = apply, duration = duration };
            if (duration <= 0) apply(1f);
            tweens.Add(t);
            return t;
        }

        internal static int Kill(Component target)
        {
            List<Tween> found = tweens.FindAll(t => ReferenceEquals(t.target, target));
            foreach (Tween t in found) t.killed = true;
            tweens.RemoveAll(t => t.killed);
            return found.Count;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.target == null)
                {
                    t.killed = true;
                    continue;
                }
                t.elapsed += t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.duration > 0) t.apply(Math.Min(1f, t.elapsed / t.duration));
                if (t.elapsed < t.duration) continue;
                t.killed = true;
                if (t.onComplete == null) continue;
                try { t.onComplete(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>true: the tween ignores Time.timeScale.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return DOTween.To(target, p => target.localScale = p >= 1f ? endValue : Vector3.Lerp(from, endValue, p), duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            // The start alpha is read when DOFade is called, whereas DOTween reads it when the
            // tween starts on its first update.
            float from = target.alpha;
            return DOTween.To(target, p => target.alpha = Lerp(from, endValue, p), duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            Color c = target.color;
            return DOTween.To(target, p => target.color = new Color(c.r, c.g, c.b, Lerp(c.a, endValue, p)), duration);
        }

        /// <summary>Stops the target's tweens (the game never asks to complete them first).</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target);
        }

        static float Lerp(float from, float to, float p) { return p >= 1f ? to : from + (to - from) * p; }
    }
}
