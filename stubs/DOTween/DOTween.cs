// Stand-in for the DOTween tweening library (namespace DG.Tweening): tweens that run on the
// stand-in engine's frame loop, with only the members the game's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Plugins.Core.PathCore
{
    // Named in a using directive by the game; nothing in it is used. A namespace with no type
    // does not exist in a compiled assembly, so it holds one unused marker.
    internal static class PathCoreMarker
    {
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        OutQuad,
        InCirc,
        OutCirc
    }

    /// <summary>A running animation. Updated once per frame by the host's Ticked event.</summary>
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onStepComplete;

        // Shortcut tweens remember their target; a destroyed target kills the tween silently.
        internal UnityEngine.Object target;
        internal bool hasTarget;

        internal bool active = true;   // false once killed
        internal bool started;
        internal bool finished;
        internal float elapsed;        // time inside the current loop
        internal int completedLoops;

        /// <summary>Kills the tween where it is.</summary>
        public void Kill(bool complete = false)
        {
            // The complete argument is ignored in this stub, so the tween always stops at its
            // current value. In DOTween, Kill(true) first completes the tween, setting its end
            // value, and then kills it.
            active = false;
        }

        // Position (0..1 before easing) reached at the end of the given loop.
        private float EndPositionOfLoop(int loopIndex)
        {
            return loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? 0f : 1f;
        }

        private float PositionAt(float time)
        {
            float p = duration > 0f ? Math.Clamp(time / duration, 0f, 1f) : 1f;
            return loopType == LoopType.Yoyo && completedLoops % 2 == 1 ? 1f - p : p;
        }

        internal bool TargetDestroyed
        {
            get { return hasTarget && target == null; }
        }

        // Returns false when the tween is over and must leave the update list.
        internal bool Update(float dt)
        {
            if (!active || finished) return false;
            if (TargetDestroyed) { active = false; return false; }
            if (!started)
            {
                started = true;
                if (!TryStartup()) { active = false; return false; }
            }

            elapsed += dt;
            while (true)
            {
                if (elapsed < duration)
                {
                    return TryApply(PositionAt(elapsed));
                }

                // End of a loop.
                if (!TryApply(EndPositionOfLoop(completedLoops))) return false;
                elapsed = duration > 0f ? elapsed - duration : 0f;
                completedLoops++;
                DOTween.Invoke(onStepComplete);
                if (!active || TargetDestroyed) { active = false; return false; }

                if (loops >= 0 && completedLoops >= Math.Max(loops, 1))
                {
                    finished = true;
                    DOTween.Invoke(onComplete);
                    active = false;
                    return false;
                }

                // An endless zero-length tween runs one loop per frame.
                if (duration <= 0f) return true;
            }
        }

        private bool TryStartup()
        {
            try
            {
                Startup();
                return true;
            }
            catch (Exception e)
            {
                DOTween.Report(e);
                active = false;
                return false;
            }
        }

        private bool TryApply(float position)
        {
            try
            {
                Apply(DOTween.Evaluate(ease, position));
                return true;
            }
            catch (Exception e)
            {
                DOTween.Report(e);
                active = false;
                return false;
            }
        }

        /// <summary>Reads the start value (called on the tween's first update).</summary>
        internal abstract void Startup();

        /// <summary>Sets the value for the eased position (0 = start, 1 = end).</summary>
        internal abstract void Apply(float easedPosition);
    }

    /// <summary>A tween that moves one value from its start to an end value.</summary>
    public abstract class Tweener : Tween
    {
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly T endValue;
        private readonly Func<T, T, float, T> lerp;
        private T startValue;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Apply(float easedPosition)
        {
            setter(lerp(startValue, endValue, easedPosition));
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            UnityHost.Ticked += Tick;
            UnityHost.Resetting += () => tweens.Clear();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new ValueTweener<Vector2>(getter, setter, endValue, duration,
                (a, b, t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t)));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new ValueTweener<Vector3>(getter, setter, endValue, duration, LerpVector3));
        }

        internal static Tweener ToColor(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new ValueTweener<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t,
                    a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)));
        }

        internal static Vector3 LerpVector3(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        internal static Tweener WithTarget(Tweener tween, UnityEngine.Object target)
        {
            tween.target = target;
            tween.hasTarget = true;
            return tween;
        }

        private static Tweener Add(Tweener tween)
        {
            tweens.Add(tween);
            return tween;
        }

        private static void Tick()
        {
            if (tweens.Count == 0) return;
            // Tweens created during this pass (e.g. in an OnComplete) start on the next frame.
            Tween[] current = tweens.ToArray();
            foreach (Tween tween in current)
            {
                bool keep;
                try
                {
                    keep = tween.Update(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Report(e);
                    keep = false;
                }
                if (!keep) tweens.Remove(tween);
            }
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            Debug.LogException(e);
            UnityHost.Exceptions.Add(e);
        }

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - p * p);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - (p - 1f) * (p - 1f));
                default: return 1f - (1f - p) * (1f - p); // OutQuad
            }
        }
    }

    /// <summary>Chainable settings and callbacks.</summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>loops = -1 repeats forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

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

        /// <summary>true = driven by unscaled time (ignores Time.timeScale).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }
    }

    /// <summary>Transform shortcuts.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.WithTarget(DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), target);
        }

        /// <summary>Moves the world position.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.WithTarget(DOTween.To(() => target.position, v => target.position = v, endValue, duration), target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.WithTarget(DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration), target);
        }
    }

    /// <summary>UI Image shortcuts.</summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.WithTarget(DOTween.ToColor(() => target.color, c => target.color = c, endValue, duration), target);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Math.Clamp(endValue, 0f, 1f);
            return DOTween.WithTarget(DOTween.To(() => target.fillAmount, v => target.fillAmount = v, endValue, duration), target);
        }
    }
}
