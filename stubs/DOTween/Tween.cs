// Stand-in for DOTween (DG.Tweening): Tween, Tweener (a Vector3 value moved from its start to its
// end with an ease) and Sequence (tweens and callbacks placed on one time line).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float delay, duration, elapsedDelay, position;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, started, completed;
        internal Action onStart, onComplete;
        internal Sequence parent;
        internal int createdFrame;

        // Creating a tween sets DOTween up if needed; the tween plays from the next frame on.
        internal Tween()
        {
            DOTweenComponent.Create();
            createdFrame = Time.frameCount;
        }

        internal bool Locked { get { return started || parent != null; } }

        // Length with all loops; infinite for loops -1.
        public float Duration() { return loops < 0 ? float.PositiveInfinity : duration * loops; }

        internal virtual bool TargetGone() { return false; }
        internal virtual void Startup() { }
        // Shows the tween at time 'to' of one loop, coming from time 'from'.
        internal abstract void Render(float from, float to, bool fire);

        // One frame of a tween that is not in a Sequence; true once it is complete.
        internal bool Step(float dt)
        {
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return false;
                dt = elapsedDelay - delay;
            }
            Goto(position + dt, true);
            return completed;
        }

        // Moves to 'to' seconds after the start (loops counted, delay not); fire: run callbacks.
        internal void Goto(float to, bool fire)
        {
            if (!started) { started = true; Startup(); if (fire) Call(onStart); }
            float full = Duration();
            if (to > full) to = full;
            Split(position, out int prevLoop, out float from);
            Split(to, out int loop, out float local);
            if (loop != prevLoop)
            {
                bool forward = loop > prevLoop;
                Render(from, Edge(prevLoop, forward), fire);
                if (loopType == LoopType.Restart) Render(forward ? duration : 0, forward ? 0 : duration, false);
                from = Edge(loop, !forward);
            }
            Render(from, local, fire);
            position = to;
            if (to >= full && !completed) { completed = true; if (fire) Call(onComplete); }
        }

        void Split(float p, out int loop, out float local)
        {
            loop = duration > 0 ? (int)(p / duration) : 0;
            if (loops >= 0 && loop >= loops) loop = Math.Max(loops - 1, 0);
            float inLoop = Math.Min(p - loop * duration, duration);
            local = loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - inLoop : inLoop;
        }

        // Time within the loop at its start or end (a Yoyo loop runs backwards every other time).
        float Edge(int loop, bool end)
        {
            bool backwards = loopType == LoopType.Yoyo && loop % 2 == 1;
            return end != backwards ? duration : 0;
        }

        // As DOTween's safe mode does, an error in a callback is logged and the tweens go on.
        internal static void Call(Action action)
        {
            if (action == null) return;
            try { action(); }
            catch (Exception e) { Debug.LogError("DOTween: error in a tween callback: " + e); }
        }
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly bool hasTarget;
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        readonly VectorOptions options;
        readonly Ease ease;
        Vector3 start, end;

        internal Tweener(UnityEngine.Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, VectorOptions options)
        {
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            this.getter = getter;
            this.setter = setter;
            end = endValue;
            this.duration = duration;
            this.options = options;
            ease = DOTween.defaultEaseType;
        }

        internal override bool TargetGone() { return hasTarget && target == null; }

        // The start value is read when the tween starts; a relative end is an offset from it.
        internal override void Startup()
        {
            start = getter();
            if (relative) end = new Vector3(start.x + end.x, start.y + end.y, start.z + end.z);
            if (options.shortRotation) end = new Vector3(Short(start.x, end.x), Short(start.y, end.y), Short(start.z, end.z));
        }

        static float Short(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
            return from + d;
        }

        internal override void Render(float from, float to, bool fire)
        {
            float e = Evaluate(ease, duration > 0 ? to / duration : 1f);
            Vector3 v = new Vector3(start.x + (end.x - start.x) * e, start.y + (end.y - start.y) * e, start.z + (end.z - start.z) * e);
            if (options.snapping) v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
            if (options.axis != 0)
            {
                Vector3 now = getter();
                if (options.axis == 1) now.x = v.x; else now.y = v.y;
                v = now;
            }
            setter(v);
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
                default: return t;
            }
        }
    }

    public class Sequence : Tween
    {
        // A nested tween or a callback (tween null) at its time on the sequence's line.
        readonly List<(float at, Tween tween, Action callback)> items = new List<(float, Tween, Action)>();
        float lastInsert;

        internal Sequence() { }

        // Append: after everything so far. Join: with the last tween or callback added.
        // A nested tween's delay moves it later on the line; loops -1 become 1, as in DOTween.
        public Sequence Append(Tween t) { return Insert(duration, t); }
        public Sequence Join(Tween t) { return Insert(lastInsert, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (Locked || t.Locked) return this;
            atPosition += t.delay;
            t.delay = 0;
            if (t.loops < 0) t.loops = 1;
            t.parent = this;
            lastInsert = atPosition;
            items.Add((atPosition, t, null));
            duration = Math.Max(duration, atPosition + t.Duration());
            return this;
        }

        public Sequence InsertCallback(float atPosition, Action callback)
        {
            if (Locked) return this;
            lastInsert = atPosition;
            items.Add((atPosition, null, callback));
            duration = Math.Max(duration, atPosition);
            return this;
        }

        // A sequence dies with the target of any tween in it.
        internal override bool TargetGone()
        {
            foreach (var item in items) if (item.tween != null && item.tween.TargetGone()) return true;
            return false;
        }

        // Forwards: in the order added; backwards: the other way. A tween is moved only while
        // the line passes over it, so it starts (reads its start value) when reached.
        internal override void Render(float from, float to, bool fire)
        {
            bool forward = to >= from;
            for (int k = 0; k < items.Count; k++)
            {
                var (at, tween, callback) = items[forward ? k : items.Count - 1 - k];
                if (tween == null)
                {
                    if (fire && (forward ? at > from && at <= to : at < from && at >= to)) Call(callback);
                }
                else if (Math.Max(from, to) >= at && Math.Min(from, to) <= at + tween.Duration())
                    tween.Goto(Math.Max(to - at, 0), fire);
            }
        }
    }
}
