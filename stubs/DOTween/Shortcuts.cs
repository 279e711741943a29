// Small working replacement of the DOTween tween library (not DOTween itself): the shortcuts the
// game calls on transforms, sprites and images, and the settings it chains on tweens.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    internal static class Shortcuts
    {
        internal static Tweener Vector(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration)
        {
            Vector3 from = Vector3.zero, to = end;
            Tweener t = new Tweener(target, duration);
            t.begin = () => { from = get(); to = t.relative ? from + end : end; };
            t.apply = p => set(from + (to - from) * p);
            return DOTween.Play(t);
        }

        internal static Tweener Float(object target, DOGetter<float> get, DOSetter<float> set, float end, float duration)
        {
            float from = 0f, to = end;
            Tweener t = new Tweener(target, duration);
            t.begin = () => { from = get(); to = t.relative ? from + end : end; };
            t.apply = p => set(from + (to - from) * p);
            return DOTween.Play(t);
        }

        internal static Tweener Alpha(object target, DOGetter<Color> get, DOSetter<Color> set, float end, float duration)
        {
            return Float(target, () => get().a, a => { Color c = get(); c.a = a; set(c); }, end, duration);
        }

        internal static Tweener Rotate(Transform target, bool local, Vector3 end, float duration, RotateMode mode)
        {
            Vector3 from = Vector3.zero, to = end;
            Tweener t = new Tweener(target, duration);
            t.begin = () =>
            {
                from = local ? target.localRotation.eulerAngles : target.eulerAngles;
                to = t.relative ? from + end : end;
                if (mode == RotateMode.Fast && !t.relative)
                    to = from + new Vector3(Shortest(to.x - from.x), Shortest(to.y - from.y), Shortest(to.z - from.z));
            };
            t.apply = p =>
            {
                Quaternion q = Quaternion.Euler(from + (to - from) * p);
                if (local)
                    target.localRotation = q;
                else
                    target.rotation = q;
            };
            return DOTween.Play(t);
        }

        static float Shortest(float angle)
        {
            angle %= 360f;
            return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
        }

        internal static Sequence Jump(Transform target, bool local, Vector3 end, float power, int jumps, float duration)
        {
            Vector3 from = Vector3.zero;
            Tweener t = new Tweener(target, duration);
            t.ease = Ease.Linear;
            t.begin = () => from = local ? target.localPosition : target.position;
            t.apply = p =>
            {
                float f = p * jumps - (float)Math.Floor(p * jumps);
                Vector3 at = from + (end - from) * p + new Vector3(0f, p >= 1f ? 0f : 4f * power * f * (1f - f), 0f);
                if (local)
                    target.localPosition = at;
                else
                    target.position = at;
            };
            Sequence s = DOTween.Sequence();
            s.Add(0f, DOTween.Play(t));
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored in this stub, so values are never rounded to whole
        /// numbers, unlike DOTween, which snaps them when it is true; the same holds for every
        /// shortcut here that takes it.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Shortcuts.Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Shortcuts.Float(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Shortcuts.Float(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Shortcuts.Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Shortcuts.Float(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Shortcuts.Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Shortcuts.Float(target, () => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Shortcuts.Float(target, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Shortcuts.Rotate(target, false, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Shortcuts.Rotate(target, true, endValue, duration, mode);
        }

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Shortcuts.Jump(target, false, endValue, jumpPower, numJumps, duration);
        }

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Shortcuts.Jump(target, true, endValue, jumpPower, numJumps, duration);
        }

        // Random offsets around the start, vibrato times a second, fading out if asked; it ends where it began.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // The randomness and snapping arguments are ignored in this stub, and it shakes the
            // world position, whereas DOTween shakes the transform's local position.
            Vector3 from = Vector3.zero, offset = Vector3.zero;
            int shake = -1;
            Tweener t = new Tweener(target, duration);
            t.ease = Ease.Linear;
            t.begin = () => from = target.position;
            t.apply = p =>
            {
                int now = (int)(p * duration * vibrato);
                if (now != shake)
                {
                    shake = now;
                    offset = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0f) * strength;
                }
                target.position = p >= 1f ? from : from + offset * (fadeOut ? 1f - p : 1f);
            };
            return DOTween.Play(t);
        }
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color from = Color.white;
            Tweener t = new Tweener(target, duration);
            t.begin = () => from = target.color;
            t.apply = p => target.color = new Color(from.r + (endValue.r - from.r) * p, from.g + (endValue.g - from.g) * p, from.b + (endValue.b - from.b) * p, from.a + (endValue.a - from.a) * p);
            return DOTween.Play(t);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Shortcuts.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Shortcuts.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return Shortcuts.Float(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
        }
    }

    public static class TweenExtensions
    {
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return includeLoops ? t.Full : t.Span;
        }

        // Kill(true) first puts the tween at its end and calls its OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed)
                return;
            DOTween.Remove(t);
            if (complete)
            {
                t.Goto(t.loops < 0 ? t.Span : t.Full);
                t.Complete();
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.length, t); return s; }

        public static Sequence Join(this Sequence s, Tween t) { s.Add(s.lastAt, t); return s; }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }

        public static Sequence AppendInterval(this Sequence s, float interval) { s.length += interval; return s; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }

        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }

        /// <summary>
        /// The flag is dropped, so this stub never recycles a tween, unlike DOTween, which pools a
        /// recyclable tween for reuse once it is killed.
        /// </summary>
        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween { return t; }

        // Sequences take no relative setting, as in the library.
        public static T SetRelative<T>(this T t) where T : Tween { return t.SetRelative(true); }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (!(t is Sequence))
                t.relative = isRelative;
            return t;
        }
    }
}
