// Stand-in for DOTween (DG.Tweening.DOTween): creates tweens and sequences and advances every
// running one each engine frame by Time.deltaTime.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        static DOTween()
        {
            // Tweens advance only on EngineLoop frames, by the scaled Time.deltaTime; unlike
            // DOTween, this stub has no unscaled, late, fixed or manual updates.
            EngineLoop.onFrame += Update;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var tweener = new Tweener(getter, setter, endValue, duration, null);
            _tweens.Add(tweener);
            return tweener;
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            _tweens.Add(sequence);
            return sequence;
        }

        internal static Tweener ToTarget(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var tweener = new Tweener(getter, setter, endValue, duration, target);
            _tweens.Add(tweener);
            return tweener;
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        private static void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.isActive)
                {
                    continue;
                }

                // As DOTween's safe mode does, a tween whose target was destroyed is killed.
                if (tween.IsTargetGone())
                {
                    tween.Kill();
                    continue;
                }

                tween.Goto(tween.position + deltaTime);
                if (tween.isComplete)
                {
                    tween.Kill();
                }
            }

            _tweens.RemoveAll(tween => !tween.isActive);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T newValue);
}
