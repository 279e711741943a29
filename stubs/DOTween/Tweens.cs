// Small working replacement of the DOTween tween library (not DOTween itself), written from the
// game's calls: tweens and sequences that really move their values over scaled time, advanced
// every frame by a component of its own that lives across scene loads, as the library does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear and OutQuad of DOTween's eases exist in this stub.
    /// </summary>
    public enum Ease { Unset, Linear, OutQuad }
    /// <summary>
    /// DOTween's Incremental loop type is absent in this stub.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public interface IDOTweenInit
    {
    }

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool relative;
        internal TweenCallback onComplete;
        internal bool started;
        internal bool killed;
        internal float elapsed;

        // One loop, without the delay.
        internal abstract float Span { get; }

        internal float Full { get { return loops < 0 ? float.PositiveInfinity : Span * loops; } }

        internal abstract Ease DefaultEase { get; }

        internal abstract void Begin();

        internal abstract void Apply(float progress);

        internal bool TargetGone
        {
            get { UnityEngine.Object o = target as UnityEngine.Object; return !ReferenceEquals(o, null) && !o; }
        }

        // Puts the tween where it stands this far into its loops.
        internal void Goto(float position)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            float span = Span;
            if (span <= 0f)
            {
                Apply(1f);
                return;
            }
            int loop = (int)Math.Floor(position / span);
            float local = position - loop * span;
            if (loops >= 0 && loop >= loops)
            {
                loop = loops - 1;
                local = span;
            }
            float t = local / span;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                t = 1f - t;
            Apply(Eased(ease == Ease.Unset ? DefaultEase : ease, t));
        }

        static float Eased(Ease ease, float t)
        {
            return ease == Ease.Linear ? t : t * (2f - t);
        }

        internal void Complete()
        {
            if (onComplete != null)
                onComplete();
        }
    }

    public class Tweener : Tween
    {
        readonly float duration;
        internal Action begin;
        internal Action<float> apply;

        internal Tweener(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
        }

        internal override float Span { get { return duration; } }
        internal override Ease DefaultEase { get { return Ease.OutQuad; } }
        internal override void Begin() { begin(); }
        internal override void Apply(float progress) { apply(progress); }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        internal float length;
        internal float lastAt;
        float previous;
        // Where the sequence stood against each nested tween: -1 before it, 0 inside it, 1 past it.
        readonly Dictionary<Tween, int> side = new Dictionary<Tween, int>();

        internal override float Span { get { return length; } }
        internal override Ease DefaultEase { get { return Ease.Linear; } }

        internal override void Begin() { }

        internal void Add(float at, Tween t)
        {
            DOTween.tweens.Remove(t);
            if (t.loops < 0)
                t.loops = 1;
            items.Add(new KeyValuePair<float, Tween>(at, t));
            lastAt = at;
            length = Math.Max(length, at + t.delay + t.Full);
        }

        // A nested tween moves while the sequence runs through it, and once as the sequence passes over it
        // either way; it starts when the sequence reaches it, so from where the one before it ended.
        internal override void Apply(float progress)
        {
            float position = progress * length;
            bool back = position < previous;
            previous = position;
            IEnumerable<KeyValuePair<float, Tween>> order = items.OrderBy(i => i.Key + i.Value.delay);
            foreach (KeyValuePair<float, Tween> item in back ? order.Reverse() : order)
            {
                Tween t = item.Value;
                float local = position - item.Key - t.delay;
                int now = local < 0f ? -1 : local < t.Full ? 0 : 1;
                int was;
                if (!side.TryGetValue(t, out was))
                    was = -1;
                if (now == was && now != 0)
                    continue;
                side[t] = now;
                if (now < 0)
                {
                    if (t.started)
                        t.Goto(0f);
                    continue;
                }
                t.Goto(Math.Min(local, t.Full));
                if (now > 0)
                    t.Complete();
            }
        }

        internal bool AnyTargetGone { get { return items.Any(i => i.Value.TargetGone || (i.Value is Sequence && ((Sequence)i.Value).AnyTargetGone)); } }
    }

    // Advances the tweens every frame, in scaled time.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Advance(Time.deltaTime); }

        void OnDestroy() { DOTween.tweens.Clear(); }
    }

    public class DOTween
    {
        class Settings : IDOTweenInit
        {
        }

        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        static void Start()
        {
            if (component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static T Play<T>(T t) where T : Tween
        {
            Start();
            tweens.Add(t);
            return t;
        }

        internal static void Advance(float deltaTime)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.killed)
                    continue;
                if (t.TargetGone || (t is Sequence && ((Sequence)t).AnyTargetGone))
                {
                    Remove(t);
                    continue;
                }
                t.elapsed += deltaTime;
                float position = t.elapsed - t.delay;
                if (position < 0f)
                    continue;
                if (position >= t.Full)
                {
                    t.Goto(t.Full);
                    Remove(t);
                    t.Complete();
                }
                else
                    t.Goto(position);
            }
        }

        internal static void Remove(Tween t)
        {
            t.killed = true;
            tweens.Remove(t);
        }

        /// <summary>
        /// All three arguments are ignored in this stub, so recycling, safe mode and logging keep
        /// their defaults, unlike DOTween, which applies them.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            Start();
            return new Settings();
        }

        public static Sequence Sequence() { return Play(new Sequence()); }

        /// <summary>
        /// Only tweens whose target equals the argument are killed here, unlike DOTween, which also
        /// matches ids given with SetId, a setting this stub does not have.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> killed = tweens.Where(t => Equals(t.target, targetOrId)).ToList();
            foreach (Tween t in killed)
                t.Kill(complete);
            return killed.Count;
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Shortcuts.Vector(null, getter, setter, endValue, duration);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Shortcuts.Alpha(null, getter, setter, endValue, duration);
        }
    }
}
