// Stand-in for DOTween (DG.Tweening), plain: the manager, DOVirtual and the settings/control extensions.
// Tweens run on UnityEngine.Host.Tick (scaled dt; SetUpdate(true) uses Time.unscaledDeltaTime) and are dropped on
// Host.OnReset. A tween whose target is a destroyed UnityEngine.Object is killed, as DOTween's safe mode does.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> s_Active = new List<Tween>();

        static DOTween()
        {
            Host.Tick += Update;
            Host.OnReset += () => s_Active.Clear();
        }

        static void Update(float dt)
        {
            foreach (var t in s_Active.ToArray())
            {
                if (t.done) continue;
                if (t.TargetGone) { t.Drop(); continue; }
                t.Step(t.independentUpdate ? Time.unscaledDeltaTime : dt);
            }
        }

        internal static T Add<T>(T t) where T : Tween { s_Active.Add(t); return t; }

        internal static Tweener Make(object target, float duration, System.Func<System.Action<float>> setup)
        {
            return Add(new Tweener { target = target, duration = duration, setup = setup });
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Make(null, duration, () => p => setter(startValue + (endValue - startValue) * p));
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        // kills the tweens whose target or id is targetOrId; returns how many
        public static int Kill(object targetOrId, bool complete = false)
        {
            var hit = s_Active.FindAll(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId));
            foreach (var t in hit) t.Kill(complete);
            return hit.Count;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var t = DOTween.Make(null, delay, () => p => { });
            t.onComplete = callback; t.independentUpdate = ignoreTimeScale;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t) { return !t.done; }
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.done) return;
            if (complete) t.Complete();
            t.Drop();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.curve = animCurve; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object objectId) where T : Tween { t.id = objectId; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween { t.updateType = updateType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.Add(s.lastStart, t); return s; }
    }
}
