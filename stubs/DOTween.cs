// Stand-in for DOTween (DG.Tweening), which no registry serves. The engine's frame-by-frame motion is not
// rebuilt: a tween records its target, end value, duration and settings among the live tweens, and Kill
// removes a target's tweens (complete: true sets the end value first).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack }

    public enum LoopType { Restart, Yoyo }

    public class Tweener
    {
        public object target;
        public object endValue;
        public float duration;
        public int loops = 1;
        public LoopType loopType;
        public Ease ease;
        public bool isIndependentUpdate;
        internal Action complete;

        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetUpdate(bool isIndependentUpdate) { this.isIndependentUpdate = isIndependentUpdate; return this; }
    }

    public static class DOTween
    {
        static readonly List<Tweener> liveTweens = new List<Tweener>();

        public static void Kill(object target, bool complete = false)
        {
            foreach (Tweener tween in TweensByTarget(target))
            {
                if (complete) tween.complete();
                liveTweens.Remove(tween);
            }
        }

        /// <summary>
        /// A target with no tweens gives an empty list here, whereas DOTween itself returns null in
        /// that case.
        /// </summary>
        public static List<Tweener> TweensByTarget(object target) => liveTweens.FindAll(tween => tween.target == target);

        internal static Tweener Play(Transform target, object endValue, float duration, Action complete)
        {
            Tweener tween = new Tweener { target = target, endValue = endValue, duration = duration, complete = complete };
            liveTweens.Add(tween);
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(target, endValue, duration, () => target.localScale = endValue);
        }

        // A shake ends where it started.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            // strength, vibrato and randomness are ignored and nothing shakes, unlike DOTween,
            // which shakes the scale before it settles back.
            Vector3 startScale = target.localScale;
            return DOTween.Play(target, startScale, duration, () => target.localScale = startScale);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Play(target, endValue, duration, () => target.localPosition = new Vector3(endValue, target.localPosition.y, target.localPosition.z));
        }
    }
}
