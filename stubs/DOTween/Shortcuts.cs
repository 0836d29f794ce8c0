// Stand-in for DOTween (DG.Tweening), plain: the shortcut extensions the project calls (Transform, Material,
// UI Graphic/Image). DOTween returns TweenerCore<,,> (a Tweener); the stand-in returns the Tweener.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static Tweener Vec(object target, float d, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            return DOTween.Make(target, d, () => { var s = get(); return p => set(Vector3.LerpUnclamped(s, end, p)); });
        }
        internal static Tweener Num(object target, float d, Func<float> get, Action<float> set, float end)
        {
            return DOTween.Make(target, d, () => { var s = get(); return p => set(s + (end - s) * p); });
        }

        // snapping is never asked for by the project (always false)
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec(target, duration, () => target.position, v => target.position = v, endValue);
        }
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Num(target, duration, () => target.position.x, x => { var v = target.position; v.x = x; target.position = v; }, endValue);
        }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Num(target, duration, () => target.position.y, y => { var v = target.position; v.y = y; target.position = v; }, endValue);
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Num(target, duration, () => target.localPosition.y, y => target.localPosition.y = y, endValue);
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        // Euler angles: Fast takes the shortest way to endValue, FastBeyond360 turns the full difference (e.g. -360 = a turn)
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Make(target, duration, () =>
            {
                var s = target.rotation.eulerAngles; var d = endValue - s;
                if (mode == RotateMode.Fast) d = new Vector3(Wrap(d.x), Wrap(d.y), Wrap(d.z));
                return p => target.rotation = Quaternion.Euler(s + d * p);
            });
        }
        static float Wrap(float a) { a %= 360; return a > 180 ? a - 360 : a < -180 ? a + 360 : a; }

        // shakes the local rotation: vibrato*duration swings of alternating sign (random size, shrinking if fadeOut), back to the start
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            return DOTween.Make(target, duration, () =>
            {
                var s = target.localEulerAngles;
                int n = Math.Max(2, (int)(vibrato * duration));
                var pts = new Vector3[n + 1];
                for (int i = 1; i < n; i++)
                    pts[i] = strength * ((i % 2 == 0 ? -1 : 1) * (fadeOut ? 1 - (i - 1f) / n : 1) * (1 - UnityEngine.Random.value * randomness / 360f));
                return p =>
                {
                    float x = Mathf.Clamp01(p) * n; int i = Math.Min((int)x, n - 1);
                    target.localRotation = Quaternion.Euler(s + Vector3.LerpUnclamped(pts[i], pts[i + 1], x - i));
                };
            });
        }

        // moves along the target's position then the points at even speed. CatmullRom is approximated by the
        // straight segments between the points (as PathType.Linear); PathMode/resolution/gizmoColor do nothing here.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return DOTween.Make(target, duration, () =>
            {
                var pts = new List<Vector3> { target.position }; pts.AddRange(path);
                float total = 0;
                for (int i = 1; i < pts.Count; i++) total += (pts[i] - pts[i - 1]).magnitude;
                return p =>
                {
                    if (pts.Count < 2) return;
                    float left = p * total; int i = 1;
                    for (; i < pts.Count - 1 && left > (pts[i] - pts[i - 1]).magnitude; i++) left -= (pts[i] - pts[i - 1]).magnitude;
                    float seg = (pts[i] - pts[i - 1]).magnitude;
                    target.position = Vector3.LerpUnclamped(pts[i - 1], pts[i], seg > 0 ? left / seg : 1);
                };
            });
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.Make(target, duration, () => { var s = target.color; return p => target.color = Color.Lerp(s, endValue, p); });
        }
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return Num(target, duration, () => target.GetFloat(property), v => target.SetFloat(property, v), endValue);
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
    }

    // the UI shortcuts (DOTweenModuleUI in DOTween)
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Make(target, duration, () => { var s = target.color; return p => target.color = Color.Lerp(s, endValue, p); });
        }
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.Num(target, duration, () => target.fillAmount, v => target.fillAmount = v, endValue);
        }
    }
}
