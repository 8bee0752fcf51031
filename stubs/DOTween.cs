// Small working replacement for the DOTween tween library (DG.Tweening), written from the game's
// calls: tweens move their target on the engine stand-in's frames over their duration and end
// where DOTween's do (a punch or a shake back at the start, a jump at its end, a fill at its
// value), then run OnComplete. A sequence plays its tweens in turn. Kill and KillAll stop tweens
// without OnComplete, and a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBounce }

    public class Tween
    {
        internal Action onComplete;
        internal Ease ease;
        internal bool nested;
        bool killed;
        readonly int generation = DOTween.generation;
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Func<Action<float>> setup;
        Action<float> apply;
        float elapsed;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            // Played on its own from the next frame, unless a sequence takes it first.
            Host.EachFrame(() => !nested && !Step(Time.deltaTime));
        }

        protected bool Stopped => killed || generation != DOTween.generation;

        /// <summary>Advances the tween; true once it is over.</summary>
        internal virtual bool Step(float dt)
        {
            if (Stopped || !target) return true;
            apply ??= setup();
            elapsed += dt;
            float t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
            apply(Eased(t));
            if (t < 1f) return false;
            onComplete?.Invoke();
            return true;
        }

        float Eased(float t)
        {
            if (ease == Ease.Linear) return t;
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }

        public void Kill() => killed = true;
    }

    public class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();

        internal Sequence() : base(null, 0f, null) { }

        public Sequence Append(Tween t)
        {
            t.nested = true;
            tweens.Add(t);
            return this;
        }

        internal override bool Step(float dt)
        {
            if (Stopped) return true;
            for (; tweens.Count > 0; dt = 0f)
            {
                if (!tweens[0].Step(dt)) return false;
                tweens.RemoveAt(0);
            }
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static int generation;

        public static Sequence Sequence() => new Sequence();

        public static void KillAll() => generation++;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            new Tween(target, duration, () =>
            {
                var start = target.localScale;
                return t => target.localScale = start + punch * (float)(Math.Sin(t * Math.PI * vibrato) * (1f - t));
            });

        public static Tween DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            new Tween(target, duration, () =>
            {
                var start = target.position;
                return t =>
                {
                    var p = start + (endValue - start) * t;
                    p.y += t < 1f ? jumpPower * (float)Math.Abs(Math.Sin(t * Math.PI * numJumps)) : 0f;
                    target.position = p;
                };
            });

        public static Tween DOShakeRotation(this Transform target, float duration, float strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            new Tween(target, duration, () =>
            {
                var start = target.localEulerAngles;
                return t => target.localEulerAngles = t < 1f
                    ? start + new Vector3(0f, 0f, strength * (fadeOut ? 1f - t : 1f) * (float)Math.Sin(t * Math.PI * vibrato))
                    : start;
            });

        public static Tween DOFillAmount(this Image target, float endValue, float duration) =>
            new Tween(target, duration, () =>
            {
                float start = target.fillAmount;
                return t => target.fillAmount = start + (endValue - start) * t;
            });
    }
}
