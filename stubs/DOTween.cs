// Stand-in for Demigiant's DOTween (DG.Tweening): tweens, sequences and delayed calls on the engine's clock,
// with eases, loops, ids, pause and kill; a tween whose target is destroyed is killed (DOTween's safe mode).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        public object id;
        public object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool independent, paused, killed, started, complete;
        internal TweenCallback onComplete;

        public void Kill(bool complete = false)
        {
            if (killed)
                return;
            if (complete)
                Goto(Length);
            killed = true;
        }

        internal float Length { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal virtual void Begin() { }

        internal abstract void Apply(float progress);

        // Places the tween at a time from its start (delay left aside).
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            if (duration <= 0f || time >= Length)
            {
                Apply(Eased(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f));
                if (!complete)
                {
                    complete = true;
                    if (onComplete != null) { World.Guard("DOTween callback", () => { onComplete(); return null; }); }
                }
                return;
            }
            int cycle = (int)(time / duration);
            float p = (time - cycle * duration) / duration;
            Apply(Eased(loopType == LoopType.Yoyo && cycle % 2 == 1 ? 1f - p : p));
        }

        internal void Restart()
        {
            complete = false;
            Goto(0f);
        }

        float Eased(float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InSine: return 1f - Mathf.Cos(p * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(p * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * p) - 1f) / 2f;
                case Ease.InQuad: return p * p;
                case Ease.InOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: return 1f - (1f - p) * (1f - p) * (1f - p);
                case Ease.InOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * (1f - p) * (1f - p) * (1f - p);
                default: return 1f - (1f - p) * (1f - p);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> apply;

        internal override void Begin() { if (begin != null) { begin(); } }

        internal override void Apply(float progress) { if (apply != null) { apply(progress); } }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween tween) { return Insert(duration, tween); }

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.tweens.Remove(tween);
            items.Add(new KeyValuePair<float, Tween>(atPosition, tween));
            duration = Mathf.Max(duration, atPosition + tween.delay + tween.Length);
            return this;
        }

        float last = -1f;

        internal override void Apply(float progress)
        {
            float time = progress * duration;
            if (time < last)
                foreach (KeyValuePair<float, Tween> item in items)
                    item.Value.complete = false;
            last = time;
            foreach (KeyValuePair<float, Tween> item in items)
                if (time >= item.Key + item.Value.delay && !item.Value.complete)
                    item.Value.Goto(time - item.Key - item.Value.delay);
        }
    }

    public class TweenParams
    {
        Ease ease = Ease.Unset;
        bool independent;
        TweenCallback onComplete;

        public TweenParams SetEase(Ease ease) { this.ease = ease; return this; }

        public TweenParams SetUpdate(bool isIndependentUpdate) { independent = isIndependentUpdate; return this; }

        public TweenParams OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal void ApplyTo(Tween t)
        {
            if (ease != Ease.Unset)
                t.ease = ease;
            t.independent = independent;
            t.onComplete = onComplete;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static Tweener To(Action begin, Action<float> apply, float duration, object target)
        {
            return Add(new Tweener { begin = begin, apply = apply, duration = duration, target = target });
        }

        static IEnumerable<Tween> All() { return tweens.Where(t => !t.killed).ToList(); }

        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> found = All().Where(t => Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)).ToList();
            foreach (Tween t in found)
                t.Kill(complete);
            return found.Count;
        }

        public static int KillAll(bool complete = false)
        {
            List<Tween> all = All().ToList();
            foreach (Tween t in all)
                t.Kill(complete);
            return all.Count;
        }

        public static int PauseAll()
        {
            List<Tween> all = All().ToList();
            all.ForEach(t => t.paused = true);
            return all.Count;
        }

        public static int PlayAll()
        {
            List<Tween> all = All().ToList();
            all.ForEach(t => t.paused = false);
            return all.Count;
        }

        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in All())
            {
                if (t.killed || t.paused)
                    continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.killed = true;
                    continue;
                }
                t.elapsed += t.independent ? unscaledDeltaTime : deltaTime;
                if (t.elapsed < t.delay)
                    continue;
                t.Goto(t.elapsed - t.delay);
                if (t.complete)
                    t.killed = true;
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            // Here independent stays false, so the delay runs on scaled time and a time scale of
            // zero holds the call back. DOTween's DelayedCall instead ignores the time scale by
            // default.
            return DOTween.Add(new Tweener { duration = delay, onComplete = callback });
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here, in DOMoveX and in DOAnchorPos. DOTween rounds the
        /// tweened values to whole numbers when snapping is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return DOTween.To(() => start = target.position, p => target.position = start + (endValue - start) * p, duration, target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return DOTween.To(() => start = target.position.x,
                p => target.position = new Vector3(start + (endValue - start) * p, target.position.y, target.position.z), duration, target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.To(() => start = target.localScale, p => target.localScale = start + (endValue - start) * p, duration, target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 start = Vector2.zero;
            return DOTween.To(() => start = target.anchoredPosition,
                p => target.anchoredPosition = start + (endValue - start) * p, duration, target);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float start = 0f;
            return DOTween.To(() => start = target.color.a,
                p => target.color = new Color(target.color.r, target.color.g, target.color.b, start + (endValue - start) * p), duration, target);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }

        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween { tweenParams.ApplyTo(t); return t; }
    }
}
