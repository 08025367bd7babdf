// Stand-in for DOTween (DG.Tweening.Tween, Tweener, Sequence and the Transform/RectTransform
// shortcuts): a tween runs a float from its start value to its end value over its duration,
// eased with DOTween's default OutQuad; a sequence plays its tweens and callbacks one after another.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal float position;
        internal bool isActive = true;
        internal bool isComplete;
        private bool _isStarted;
        private TweenCallback _onComplete;

        internal float fullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>
        /// Returns Tween, while DOTween's OnComplete returns the caller's own type, so here a
        /// chained call after it loses the Tweener or Sequence methods.
        /// </summary>
        public Tween OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        public Tween SetLoops(int loops)
        {
            if (!_isStarted)
            {
                this.loops = loops;
            }

            return this;
        }

        /// <summary>
        /// Takes no complete flag, unlike DOTween's Kill(bool complete = false).
        /// </summary>
        public void Kill()
        {
            isActive = false;
        }

        internal virtual bool IsTargetGone()
        {
            return false;
        }

        /// <summary>
        /// Moves the tween to a time since its start; each loop it passes is played to its end
        /// and restarted.
        /// </summary>
        internal void Goto(float toPosition)
        {
            if (!_isStarted)
            {
                _isStarted = true;
                Startup();
            }

            toPosition = Math.Min(toPosition, fullDuration);
            int loop = LoopOf(position);
            int toLoop = LoopOf(toPosition);
            for (; loop < toLoop; loop++)
            {
                Render(duration);
                Rewind();
            }

            position = toPosition;
            Render(toLoop == 0 ? toPosition : toPosition - toLoop * duration);
            if (toPosition >= fullDuration && !isComplete)
            {
                isComplete = true;
                if (_onComplete != null)
                {
                    _onComplete();
                }
            }
        }

        internal virtual void Rewind()
        {
        }

        internal void Restart()
        {
            position = 0;
            isComplete = false;
            Rewind();
        }

        protected virtual void Startup()
        {
        }

        protected abstract void Render(float loopTime);

        private int LoopOf(float time)
        {
            if (duration <= 0 || float.IsInfinity(duration))
            {
                return 0;
            }

            int loop = (int)Math.Floor(time / duration);
            return loops < 0 ? loop : Math.Min(loop, loops - 1);
        }
    }

    public class Tweener : Tween
    {
        private readonly DOGetter<float> _getter;
        private readonly DOSetter<float> _setter;
        private readonly float _endValue;
        private readonly object _target;
        private float _startValue;

        internal Tweener(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, object target)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _target = target;
            this.duration = duration;
        }

        internal override bool IsTargetGone()
        {
            return _target is UnityEngine.Object target && target == null;
        }

        protected override void Startup()
        {
            _startValue = _getter();
        }

        protected override void Render(float loopTime)
        {
            float t = duration > 0 ? Math.Min(loopTime / duration, 1f) : 1f;
            // Only OutQuad is applied; DOTween's other ease types and SetEase have no counterpart
            // in this stub.
            float eased = -t * (t - 2f);
            _setter(t >= 1f ? _endValue : _startValue + (_endValue - _startValue) * eased);
        }
    }

    public class Sequence : Tween
    {
        private class Item
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
            public bool isCalled;
        }

        private readonly List<Item> _items = new List<Item>();

        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            _items.Add(new Item { start = duration, tween = tween });
            duration += tween.fullDuration;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _items.Add(new Item { start = duration, callback = callback });
            return this;
        }

        internal override bool IsTargetGone()
        {
            return _items.Exists(item => item.tween != null && item.tween.IsTargetGone());
        }

        internal override void Rewind()
        {
            foreach (var item in _items)
            {
                item.isCalled = false;
                if (item.tween != null)
                {
                    item.tween.Restart();
                }
            }
        }

        protected override void Render(float loopTime)
        {
            foreach (var item in _items)
            {
                if (!isActive || loopTime < item.start)
                {
                    break;
                }

                if (item.tween != null)
                {
                    item.tween.Goto(loopTime - item.start);
                }
                else if (!item.isCalled)
                {
                    item.isCalled = true;
                    item.callback();
                }
            }
        }
    }

    /// <summary>
    /// DOTween's DOLocalMoveX and DOAnchorPosX also take a snapping flag that rounds values; this
    /// stub has none and never rounds.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.ToTarget(target, () => target.localPosition.x, x =>
            {
                Vector3 position = target.localPosition;
                position.x = x;
                target.localPosition = position;
            }, endValue, duration);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return DOTween.ToTarget(target, () => target.anchoredPosition.x, x =>
            {
                Vector2 position = target.anchoredPosition;
                position.x = x;
                target.anchoredPosition = position;
            }, endValue, duration);
        }
    }
}
