// Stands in for DOTween (DG.Tweening): tweens that move their values over the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InOutSine, OutQuad, InOutQuad, InCubic, OutQuart, OutQuint, InBack, OutBack, OutElastic }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.Unset;
        internal bool independentUpdate, relative, started, active = true;
        internal TweenCallback onComplete;
        // Called once when the tween starts (after its delay): captures the start value and returns the
        // setter for an eased fraction (done: the exact end value).
        internal Func<Tween, Action<float, bool>> begin;
        Action<float, bool> apply;

        // Advances by one frame; false once the tween is over.
        internal bool Step()
        {
            if (!active) return false;
            if (target is UnityEngine.Object o && o == null) { active = false; return false; }
            float dt = independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            if (delay > 0f) { delay -= dt; if (delay > 0f) return true; dt = -delay; delay = 0f; }
            Start();
            elapsed += dt;
            if (elapsed < duration) { apply(Eases.Evaluate(ease, elapsed / duration), false); return true; }
            Finish(true);
            return false;
        }

        void Start()
        {
            if (started) return;
            started = true;
            apply = begin(this);
        }

        // Ends the tween; complete: first sets the end value and calls OnComplete.
        internal void Finish(bool complete)
        {
            if (!active) return;
            active = false;
            if (!complete || target is UnityEngine.Object o && o == null) return;
            Start();
            apply(1f, true);
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject driver;

        // The stand-in's update hook: steps every tween once; the hidden "[DOTween]" object calls it each frame.
        public static void Step()
        {
            foreach (var t in tweens.ToArray()) t.Step();
            tweens.RemoveAll(t => !t.active);
        }

        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && ReferenceEquals(t.target, target)) { t.Finish(complete); n++; }
            tweens.RemoveAll(t => !t.active);
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            var all = tweens.ToArray();
            foreach (var t in all) t.Finish(complete);
            tweens.RemoveAll(t => !t.active);
            return all.Length;
        }

        // A tween of target's value from get() (at start) to end, set through set each frame.
        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            return Add(new Tweener(), target, duration, tw =>
            {
                T from = get(), to = tw.relative ? add(from, end) : end;
                return (f, done) => set(done ? to : lerp(from, to, f));
            });
        }

        internal static T Add<T>(T tween, object target, float duration, Func<Tween, Action<float, bool>> begin) where T : Tween
        {
            if (driver == null)
            {
                tweens.Clear(); // the old driver was destroyed (e.g. a full reset): its tweens go with it
                driver = new GameObject("[DOTween]");
                driver.AddComponent<DOTweenDriver>();
                UnityEngine.Object.DontDestroyOnLoad(driver);
            }
            tween.target = target;
            tween.duration = duration;
            tween.begin = begin;
            tweens.Add(tween);
            return tween;
        }
    }

    // The hidden component of the "[DOTween]" object.
    sealed class DOTweenDriver : MonoBehaviour
    {
        void Update() => DOTween.Step();
    }

    static class Eases
    {
        const float S = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return 0.5f * (1f - MathF.Cos(MathF.PI * t));
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutQuart: return 1f - MathF.Pow(1f - t, 4f);
                case Ease.OutQuint: return 1f - MathF.Pow(1f - t, 5f);
                case Ease.InBack: return t * t * ((S + 1f) * t - S);
                case Ease.OutBack: t -= 1f; return t * t * ((S + 1f) * t + S) + 1f;
                case Ease.OutElastic: return t <= 0f ? 0f : MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
                default: return t * (2f - t); // OutQuad, DOTween's default ease (Unset)
            }
        }
    }
}
