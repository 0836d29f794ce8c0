// Stand-in for DOTween (DG.Tweening), plain: the tween types. A tween moves its value from start to end over its
// duration (eased), after its delay, for its loops (Restart/Yoyo, -1 = endless), then calls OnComplete.
// Start values are taken when the tween starts (after its delay), as DOTween does. Only what the project uses.
using System;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, OutSine, OutQuad }
    public enum LoopType { Restart, Yoyo }
    public enum UpdateType { Normal, Late }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D }

    public abstract class Tween
    {
        internal object target, id;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal AnimationCurve curve;
        internal TweenCallback onComplete;
        internal bool independentUpdate, started, done;
        internal UpdateType updateType; // Late runs with the others: the stand-in has one tween tick per frame

        internal abstract void Startup();
        internal abstract void Render(float p); // p: linear position 0..1 within one pass
        internal virtual bool TargetGone => target is UnityEngine.Object o && o == null;

        internal float Eased(float p)
        {
            if (curve != null) return curve.Evaluate(p * (curve.keys.Length > 0 ? curve.keys[curve.keys.Length - 1].time : 1));
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.OutSine: return (float)Math.Sin(p * Math.PI / 2);
                default: return 1 - (1 - p) * (1 - p);
            }
        }

        internal void Step(float dt)
        {
            if (!started)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay; started = true; Startup();
            }
            elapsed += dt;
            int n = duration > 0 ? (int)Math.Min(elapsed / duration, int.MaxValue) : int.MaxValue;
            if (loops >= 0 && n >= Math.Max(loops, 1)) { Complete(); return; }
            Show(n, duration > 0 ? (elapsed - n * duration) / duration : 1);
        }

        void Show(int loop, float f) { Render(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f); }

        // goes to the end and calls OnComplete; endless tweens are not completed (as DOTween)
        internal void Complete()
        {
            if (done || loops < 0) return;
            if (!started) { started = true; Startup(); }
            Show(Math.Max(loops, 1) - 1, 1);
            Drop();
            onComplete?.Invoke();
        }

        internal void Drop() { done = true; DOTween.s_Active.Remove(this); }
    }

    public class Tweener : Tween
    {
        internal Func<Action<float>> setup; // reads the start value, gives the setter of the eased position
        Action<float> apply;
        internal override void Startup() { apply = setup(); }
        internal override void Render(float p) { apply(Eased(p)); }
    }

    public sealed class Sequence : Tween
    {
        internal readonly System.Collections.Generic.List<(float at, Tween t)> items = new System.Collections.Generic.List<(float, Tween)>();
        internal float lastStart;

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween t)
        {
            DOTween.s_Active.Remove(t); // nested tweens are run by their sequence only
            items.Add((at, t)); lastStart = at;
            duration = Math.Max(duration, at + t.duration);
        }

        internal override void Startup() { }
        internal override void Render(float p)
        {
            float time = Eased(p) * duration;
            foreach (var (at, t) in items)
            {
                if (time < at && !t.started) continue; // a nested tween takes its start values when reached
                if (!t.started) { t.started = true; t.Startup(); }
                t.Render(t.duration > 0 ? Mathf.Clamp01((time - at) / t.duration) : 1);
            }
        }
        internal override bool TargetGone => items.Exists(i => i.t.TargetGone);
    }
}
