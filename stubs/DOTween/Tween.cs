// Stand-in for the tween package: a tween, a value tweener and a sequence, advanced by TweenManager.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public object target;
        public object id;
        internal AnimationCurve ease;
        internal bool independentUpdate;
        internal float duration;
        internal float elapsed;
        internal bool started;
        internal bool done;
        internal bool killed;

        // A killed tween stays where it is and never completes.
        public void Kill() => killed = true;

        internal virtual void Begin() { }
        internal abstract void Apply(float time);

        internal virtual bool IsTargetDestroyed() => target is UnityEngine.Object unity_object && unity_object == null;

        internal virtual bool Concerns(object target_or_id) =>
            ReferenceEquals(target, target_or_id) || ReferenceEquals(id, target_or_id);

        // Moves to the given time since the tween started; the first call reads the start value.
        internal void GoTo(float time)
        {
            if (killed || done) return;
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed = Math.Min(time, duration);
            Apply(elapsed);
            if (killed || elapsed < duration) return;
            done = true;
            onComplete?.Invoke();
        }
    }

    public abstract class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        private readonly List<(float position, Tween tween, TweenCallback callback)> _items = new();
        private readonly HashSet<int> _calledBack = new();
        private float _lastPosition;

        public Sequence Append(Tween tween) => Insert(duration, tween);

        public Sequence Join(Tween tween) => Insert(_lastPosition, tween);

        public Sequence AppendInterval(float interval)
        {
            _lastPosition = duration;
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _lastPosition = duration;
            _items.Add((duration, null, callback));
            return this;
        }

        private Sequence Insert(float position, Tween tween)
        {
            TweenManager.Remove(tween);
            _lastPosition = position;
            _items.Add((position, tween, null));
            duration = Math.Max(duration, position + tween.duration);
            return this;
        }

        // The nested tweens are driven here, in the order they were added.
        internal override void Apply(float time)
        {
            // An ease set on a sequence is ignored in this stub, as nested tweens get the raw
            // time, unlike DOTween, which eases the whole sequence's timeline.
            for (int i = 0; i < _items.Count && !killed; i++)
            {
                var (position, tween, callback) = _items[i];
                if (time < position) continue;
                // At the sequence's end every nested tween ends too, whatever the float rounding.
                if (tween != null) tween.GoTo(time >= duration ? tween.duration : time - position);
                else if (_calledBack.Add(i)) callback();
            }
        }

        internal override bool IsTargetDestroyed() =>
            base.IsTargetDestroyed() || _items.Exists(item => item.tween != null && item.tween.IsTargetDestroyed());

        internal override bool Concerns(object target_or_id) =>
            base.Concerns(target_or_id) || _items.Exists(item => item.tween != null && item.tween.Concerns(target_or_id));
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        private readonly DOGetter<T1> _getter;
        private readonly DOSetter<T1> _setter;
        private readonly T2 _endValue;
        private readonly Func<T1, T2, float, T1> _lerp;
        private T1 _startValue;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 end_value, float duration,
            Func<T1, T2, float, T1> lerp)
        {
            _getter = getter;
            _setter = setter;
            _endValue = end_value;
            _lerp = lerp;
            this.duration = duration;
        }

        internal override void Begin() => _startValue = _getter();

        // The lerp returns the end value exactly for a factor of 1, which the last step always uses.
        internal override void Apply(float time)
        {
            float progress = time >= duration ? 1f : time / duration;
            float factor = progress >= 1f || ease == null ? progress : ease.Evaluate(progress);
            _setter(_lerp(_startValue, _endValue, factor));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
}
