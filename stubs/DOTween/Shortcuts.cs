// Stands in for DOTween's shortcut and settings extensions (DG.Tweening): DO* tweens on Unity components.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    static class L
    {
        internal static float F(float a, float b, float f) => a + (b - a) * f;
        internal static float AddF(float a, float b) => a + b;
        internal static Vector2 V2(Vector2 a, Vector2 b, float f) => new Vector2(F(a.x, b.x, f), F(a.y, b.y, f));
        internal static Vector2 AddV2(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        internal static Vector3 V3(Vector3 a, Vector3 b, float f) => new Vector3(F(a.x, b.x, f), F(a.y, b.y, f), F(a.z, b.z, f));
        internal static Vector3 AddV3(Vector3 a, Vector3 b) => a + b;
        internal static Color C(Color a, Color b, float f) => new Color(F(a.r, b.r, f), F(a.g, b.g, f), F(a.b, b.b, f), F(a.a, b.a, f));
        internal static Color AddC(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
        internal static Quaternion Q(Quaternion a, Quaternion b, float f) => Quaternion.SlerpUnclamped(a, b, f);
        internal static Quaternion AddQ(Quaternion a, Quaternion b) => a * b;
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        /// <summary>
        /// snapping is ignored by every shortcut in this stub that takes it, DOShakePosition
        /// included, so values are never rounded; in DOTween, true makes the tween snap its values
        /// to integers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(t, () => t.position, v => t.position = v, endValue, duration, L.V3, L.AddV3);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            DOTween.To(t, () => t.position.x, x => { var p = t.position; p.x = x; t.position = p; }, endValue, duration, L.F, L.AddF);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            DOTween.To(t, () => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }, endValue, duration, L.F, L.AddF);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            DOTween.To(t, () => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration, L.F, L.AddF);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.To(t, () => t.localScale, v => t.localScale = v, endValue, duration, L.V3, L.AddV3);

        public static Tweener DORotateQuaternion(this Transform t, Quaternion endValue, float duration) =>
            DOTween.To(t, () => t.rotation, q => t.rotation = q, endValue, duration, L.Q, L.AddQ);

        // Fast: the shortest way to the end rotation; FastBeyond360: through the euler angles (full turns kept);
        // WorldAxisAdd/LocalAxisAdd: turns by endValue around the world/local axes.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.FastBeyond360)
                return DOTween.To(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, L.V3, L.AddV3);
            return DOTween.Add(new Tweener(), t, duration, tw =>
            {
                Quaternion from = t.rotation, to = Quaternion.Euler(endValue);
                if (mode == RotateMode.Fast && tw.relative) to = from * to;
                return (f, done) =>
                {
                    if (mode == RotateMode.Fast) t.rotation = done ? to : L.Q(from, to, f);
                    else
                    {
                        var turn = Quaternion.Euler(done ? endValue : endValue * f);
                        t.rotation = mode == RotateMode.WorldAxisAdd ? turn * from : from * turn;
                    }
                };
            });
        }

        public static Tweener DOOrthoSize(this Camera c, float endValue, float duration) =>
            DOTween.To(c, () => c.orthographicSize, s => c.orthographicSize = s, endValue, duration, L.F, L.AddF);

        // Shakes localPosition in the x/y plane: vibrato points a second, each about opposite the last
        // (turned by up to randomness degrees), strength fading to zero when fadeOut; ends at the start.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            Shake(t, duration, strength, vibrato, randomness, fadeOut, false);

        // Shakes localRotation by euler offsets of up to strength degrees, in the same way.
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            Shake(t, duration, strength, vibrato, randomness, fadeOut, true);

        static Tweener Shake(Transform t, float duration, float strength, int vibrato, float randomness, bool fadeOut, bool rotation)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            var tween = DOTween.Add(new Tweener(), t, duration, tw =>
            {
                Vector3 p0 = t.localPosition;
                Quaternion r0 = t.localRotation;
                var points = new Vector3[n + 1];
                float angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 1; i < n; i++)
                {
                    angle += i == 1 ? 0f : 180f + UnityEngine.Random.Range(-randomness, randomness);
                    float s = fadeOut ? strength * (n - i) / n : strength, rad = angle * MathF.PI / 180f;
                    points[i] = new Vector3(MathF.Cos(rad) * s, MathF.Sin(rad) * s, rotation ? UnityEngine.Random.Range(-s, s) : 0f);
                }
                return (f, done) =>
                {
                    int i = Math.Min((int)(f * n), n - 1);
                    Vector3 o = done ? Vector3.zero : L.V3(points[i], points[i + 1], f * n - i);
                    if (rotation) t.localRotation = r0 * Quaternion.Euler(o.x, o.y, o.z);
                    else t.localPosition = p0 + o;
                };
            });
            tween.ease = Ease.Linear;
            return tween;
        }
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            DOTween.To(r, () => r.color, c => r.color = c, endValue, duration, L.C, L.AddC);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(t, () => t.anchoredPosition3D, v => t.anchoredPosition3D = v, endValue, duration, L.V3, L.AddV3);

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false) =>
            DOTween.To(t, () => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), endValue, duration, L.F, L.AddF);

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false) =>
            DOTween.To(t, () => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), endValue, duration, L.F, L.AddF);

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.To(t, () => t.sizeDelta, v => t.sizeDelta = v, endValue, duration, L.V2, L.AddV2);

        public static Tweener DOColor(this Image image, Color endValue, float duration) =>
            DOTween.To(image, () => image.color, c => image.color = c, endValue, duration, L.C, L.AddC);

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
            DOTween.To(g, () => g.alpha, a => g.alpha = a, endValue, duration, L.F, L.AddF);
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        // Like DOTween, a delay set after the tween started has no effect.
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (!t.started) t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }
    }
}
