// Stand-in for DOTween's tweens and sequences (DG.Tweening is not served by a registry): linear
// tweens that advance on the engine's frame loop, in scaled time or, after SetUpdate(true), in
// unscaled time. A tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal Object target;
        internal float duration;
        internal float elapsed;
        internal bool unscaled;
        internal bool started;
        internal bool completed;
        internal bool killed;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;

        internal Tween() { TweenManager.Add(this); }

        internal bool TargetDestroyed => !ReferenceEquals(target, null) && target == null;

        /// <summary>
        /// Moves to a time since the start: starts on the first call, completes at the end.
        /// </summary>
        internal void Goto(float time)
        {
            if (completed || TargetDestroyed) return;
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
            }
            elapsed = Math.Min(time, duration);
            Render(duration <= 0 ? 1 : elapsed / duration);
            if (elapsed >= duration)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        internal virtual void Startup() { }
        internal abstract void Render(float t);
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SetFrom();
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly Func<T> _getter;
        private readonly Action<T> _setter;
        private readonly Func<T, T, float, T> _lerp;
        private T _start;
        private T _end;
        private bool _from;

        internal TweenerCore(Object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.duration = duration;
            _getter = getter;
            _setter = setter;
            _end = end;
            _lerp = lerp;
        }

        internal override void Startup()
        {
            if (!_from) _start = _getter();
        }

        internal override void Render(float t) { _setter(_lerp(_start, _end, t)); }

        /// <summary>
        /// Jumps to the end value at once and tweens back to the current one.
        /// </summary>
        internal override void SetFrom()
        {
            _from = true;
            _start = _end;
            _end = _getter();
            _setter(_start);
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> _items = new List<(float, Tween)>();
        private float _lastStart;

        public Sequence Append(Tween tween)
        {
            _lastStart = duration;
            return Insert(_lastStart, tween);
        }

        /// <summary>
        /// Starts with the tween added before it.
        /// </summary>
        public Sequence Join(Tween tween) => Insert(_lastStart, tween);

        private Sequence Insert(float at, Tween tween)
        {
            // From here on the sequence moves it.
            TweenManager.Remove(tween);
            _items.Add((at, tween));
            duration = Math.Max(duration, at + tween.duration);
            return this;
        }

        /// <summary>
        /// A sequence plays by itself; this only confirms it.
        /// </summary>
        public Sequence Play() => this;

        internal override void Render(float t)
        {
            float time = t * duration;
            foreach (var (at, tween) in _items.ToArray())
            {
                if (time >= at) tween.Goto(time - at);
            }
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> _active = new List<Tween>();

        internal static void Add(Tween tween) { _active.Add(tween); }
        internal static void Remove(Tween tween) { _active.Remove(tween); }
        internal static void Clear() { _active.Clear(); }

        internal static void Update(float scaledDelta, float unscaledDelta)
        {
            foreach (var tween in _active.ToArray())
            {
                if (tween.killed) continue;
                if (tween.TargetDestroyed) tween.killed = true;
                else tween.Goto(tween.elapsed + (tween.unscaled ? unscaledDelta : scaledDelta));
                if (tween.completed) tween.killed = true;
            }
            _active.RemoveAll(t => t.killed);
        }
    }
}
