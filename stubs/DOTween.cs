// A small working replacement of DOTween: linear tweens of a Transform in game time, advanced every
// frame by a behaviour of the library's own that is kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode
    {
        Fast,
        LocalAxisAdd,
    }

    public class Tweener
    {
        internal Transform target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return Tween(target, duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return Tween(target, duration, t => target.localPosition = Vector3.Lerp(from, endValue, t));
        }

        // Fast turns to the rotation endValue; LocalAxisAdd adds endValue about the object's own axes.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion from = target.rotation, to = Quaternion.Euler(endValue);
            if (mode == RotateMode.LocalAxisAdd)
                return Tween(target, duration, t => target.rotation = from * Quaternion.Euler(endValue * t));
            return Tween(target, duration, t => target.rotation = t < 1 ? Quaternion.Lerp(from, to, t) : to);
        }

        static Tweener Tween(Transform target, float duration, Action<float> apply)
        {
            return DOTweenComponent.Add(new Tweener { target = target, duration = duration, apply = apply });
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent runner;
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Tweener tween)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
                DontDestroyOnLoad(runner.gameObject);
            }
            tweens.Add(tween);
            return tween;
        }

        // Each tween ends on its end value and then calls OnComplete; one whose target was
        // destroyed is dropped.
        private void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += Time.deltaTime;
                // Progress is linear here; DOTween's tweens ease with OutQuad unless another ease
                // is set.
                float t = Math.Min(1, tween.elapsed / tween.duration);
                tween.apply(t);
                if (t < 1)
                    continue;
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
