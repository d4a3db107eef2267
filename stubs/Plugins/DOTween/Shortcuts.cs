// Stand-in for DOTween's shortcut extensions (ShortcutExtensions), the DOTweenModuleUI/DOTweenModuleAudio module scripts and DOTween Pro's TMP_Text shortcut: each builds a tween on its target's getter/setter.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    internal static class Lerp
    {
        public static float F(float a, float b, float t) => a + (b - a) * t;
        public static Vector2 V2(Vector2 a, Vector2 b, float t) => new Vector2(F(a.x, b.x, t), F(a.y, b.y, t));
        public static Vector3 V3(Vector3 a, Vector3 b, float t) => new Vector3(F(a.x, b.x, t), F(a.y, b.y, t), F(a.z, b.z, t));
        public static Color C(Color a, Color b, float t) => new Color(F(a.r, b.r, t), F(a.g, b.g, t), F(a.b, b.b, t), F(a.a, b.a, t));
        static float Angle(float a, float b, float t) { float d = ((b - a) % 360f + 540f) % 360f - 180f; return a + d * t; }
        public static Quaternion Euler(Vector3 a, Vector3 b, float t) => Quaternion.Euler(Angle(a.x, b.x, t), Angle(a.y, b.y, t), Angle(a.z, b.z, t));

        public static TweenerCore<float, float, FloatOptions> Float(object target, DOGetter<float> g, DOSetter<float> s, float end, float duration)
            => DOTween.To<float, float, FloatOptions>(target, g, s, end, duration, v => v, F);
        public static TweenerCore<Vector2, Vector2, VectorOptions> Vec2(object target, DOGetter<Vector2> g, DOSetter<Vector2> s, Vector2 end, float duration)
            => DOTween.To<Vector2, Vector2, VectorOptions>(target, g, s, end, duration, v => v, V2);
        public static TweenerCore<Vector3, Vector3, VectorOptions> Vec3(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float duration)
            => DOTween.To<Vector3, Vector3, VectorOptions>(target, g, s, end, duration, v => v, V3);
        public static TweenerCore<Color, Color, ColorOptions> Col(object target, DOGetter<Color> g, DOSetter<Color> s, Color end, float duration)
            => DOTween.To<Color, Color, ColorOptions>(target, g, s, end, duration, v => v, C);
        public static TweenerCore<Color, Color, ColorOptions> Alpha(object target, DOGetter<Color> g, DOSetter<Color> s, float end, float duration)
            => Col(target, g, v => { var c = g(); c.a = v.a; s(c); }, new Color(0f, 0f, 0f, end), duration);
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rot(object target, DOGetter<Quaternion> g, DOSetter<Quaternion> s, Vector3 end, float duration)
            => DOTween.To<Quaternion, Vector3, QuaternionOptions>(target, g, s, end, duration, q => q.eulerAngles, Euler);

        // Punch: oscillates around the start value `vibrato` times, fading out, and ends on the start value.
        public static Tweener Punch(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            var t = DOTween.To<Vector3, Vector3, VectorOptions>(target, g, s, punch, duration, v => v, (a, p, k) =>
            {
                if (k >= 1f) return a;
                float w = MathF.Sin(k * MathF.PI * Math.Max(1, vibrato)) * (1f - k);
                if (w < 0f) w *= elasticity;
                return new Vector3(a.x + p.x * w, a.y + p.y * w, a.z + p.z * w);
            });
            t.easeType = Ease.Linear;
            return t;
        }

        static readonly System.Random rnd = new System.Random();
        static float R() => (float)(rnd.NextDouble() * 2.0 - 1.0);

        // Shake: a random offset within strength on each update (shrinking if fadeOut), ending on the start value.
        public static Tweener Shake(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 strength, float duration, bool fadeOut)
        {
            var t = DOTween.To<Vector3, Vector3, VectorOptions>(target, g, s, strength, duration, v => v, (a, st, k) =>
            {
                if (k >= 1f) return a;
                float f = fadeOut ? 1f - k : 1f;
                return new Vector3(a.x + st.x * R() * f, a.y + st.y * R() * f, a.z + st.z * R() * f);
            });
            t.easeType = Ease.Linear;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOComplete(this Component target, bool withCallbacks = false) => DOTween.ForTarget(target, t => t.Complete(withCallbacks));
        public static int DOKill(this Component target, bool complete = false) => DOTween.ForTarget(target, t => t.Kill(complete));

        /// <summary>
        /// The snapping argument is ignored here and in every other shortcut that takes it; DOTween
        /// rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Lerp.Vec3(target, () => target.position, v => target.position = v, endValue, duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Lerp.Vec3(target, () => target.position, v => { var p = target.position; p.x = v.x; target.position = p; }, new Vector3(endValue, 0f, 0f), duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Lerp.Vec3(target, () => target.position, v => { var p = target.position; p.y = v.y; target.position = p; }, new Vector3(0f, endValue, 0f), duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Lerp.Vec3(target, () => target.localPosition, v => { var p = target.localPosition; p.x = v.x; target.localPosition = p; }, new Vector3(endValue, 0f, 0f), duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Lerp.Vec3(target, () => target.localPosition, v => { var p = target.localPosition; p.y = v.y; target.localPosition = p; }, new Vector3(0f, endValue, 0f), duration);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Lerp.Rot(target, () => target.rotation, q => target.rotation = q, endValue, duration);
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Lerp.Rot(target, () => target.localRotation, q => target.localRotation = q, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => Lerp.Vec3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => Lerp.Punch(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato, elasticity);

        /// <summary>
        /// vibrato and randomness are ignored: this stub picks a fresh random offset on every
        /// update, each axis on its own, rather than DOTween's vibrato-counted shakes whose
        /// directions vary by randomness.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
            => Lerp.Shake(target, () => target.localPosition, v => target.localPosition = v, strength, duration, fadeOut);
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true)
            => Lerp.Shake(target, () => target.transform.localPosition, v => target.transform.localPosition = v, new Vector3(strength, strength, 0f), duration, fadeOut);

        public static TweenerCore<float, float, FloatOptions> DOOrthoSize(this Camera target, float endValue, float duration)
            => Lerp.Float(target, () => target.orthographicSize, v => target.orthographicSize = v, endValue, duration);
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration)
            => Lerp.Col(target, () => target.color, c => target.color = c, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Text target, Color endValue, float duration)
            => Lerp.Col(target, () => target.color, c => target.color = c, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
            => Lerp.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
            => Lerp.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Text target, float endValue, float duration)
            => Lerp.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
            => Lerp.Float(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOPivotY(this RectTransform target, float endValue, float duration)
            => Lerp.Vec2(target, () => target.pivot, v => target.pivot = new Vector2(target.pivot.x, v.y), new Vector2(0f, endValue), duration);
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOPreferredSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
            => Lerp.Vec2(target, () => new Vector2(target.preferredWidth, target.preferredHeight), v => { target.preferredWidth = v.x; target.preferredHeight = v.y; }, endValue, duration);
    }

    public static class DOTweenModuleAudio
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
            => Lerp.Float(target, () => target.volume, v => target.volume = v, Math.Clamp(endValue, 0f, 1f), duration);
    }

    public static class ShortcutExtensionsTMPText
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this TMP_Text target, float endValue, float duration)
            => Lerp.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
    }
}
