// Stands in for DOTween (DG.Tweening), a tween library: plain tweens advanced each frame by an updater object of
// its own that scene loads keep.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Only two of DOTween's eases exist here; OutQuad comes first, so a tween with no SetEase
    /// eases OutQuad, which is also DOTween's default.
    /// </summary>
    public enum Ease { OutQuad, Linear }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal int loops = 1, done;
        internal LoopType loopType;
        internal Ease ease;
        internal System.Action<float> apply;
        internal TweenCallback onComplete;

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        /// <summary>-1 loops forever; Yoyo goes back and forth, Restart starts over.</summary>
        public Tween SetLoops(int loops, LoopType loopType) { (this.loops, this.loopType) = (loops, loopType); return this; }
        public Tween SetEase(Ease ease) { this.ease = ease; return this; }

        /// <summary>True once the last loop has ended and OnComplete has run.</summary>
        internal bool Step(float deltaTime)
        {
            elapsed += deltaTime;
            float t = System.Math.Min(elapsed / duration, 1);
            if (loopType == LoopType.Yoyo && done % 2 == 1) t = 1 - t;
            apply(ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t));
            if (elapsed < duration) return false;
            elapsed = 0;
            if (++done != loops) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public class TweenUpdater : MonoBehaviour
    {
        internal static TweenUpdater instance;
        internal readonly List<Tween> tweens = new List<Tween>();

        /// <summary>A tween whose target was destroyed is dropped without its callback.</summary>
        void Update()
        {
            foreach (var tween in tweens.ToList())
                if (tween.target == null || tween.Step(Time.deltaTime)) tweens.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        static Tween Start(UnityEngine.Object target, float duration, System.Action<float> apply)
        {
            if (TweenUpdater.instance == null)
            {
                var updater = new GameObject("[DOTween]");
                TweenUpdater.instance = updater.AddComponent<TweenUpdater>();
                UnityEngine.Object.DontDestroyOnLoad(updater);
            }
            var tween = new Tween { target = target, duration = duration, apply = apply };
            TweenUpdater.instance.tweens.Add(tween);
            return tween;
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localScale;
            return Start(target, duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            var (from, to) = (target.rotation, Quaternion.Euler(endValue));
            return Start(target, duration, t => target.rotation = Quaternion.Lerp(from, to, t));
        }

        /// <summary>Shakes the position around where it was and puts it back at the end.</summary>
        public static Tween DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            var home = target.transform.position;
            return Start(target, duration, t => target.transform.position = t < 1
                ? home + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * strength * (fadeOut ? 1 - t : 1)
                : home).SetEase(Ease.Linear);
        }

        public static Tween DOValue(this Slider target, float endValue, float duration)
        {
            var from = target.value;
            return Start(target, duration, t => target.value = from + (endValue - from) * t);
        }
    }
}
