// Stand-in for DOTween (DG.Tweening): the DOTween entry points, its enums and the chained settings
// the game's scripts call. Tweens run on the engine stand-in's frames (see Core.cs).
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, OutCubic }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum LogBehaviour { ErrorsOnly }

    public static class DOTween
    {
        // Ease given to every tween created afterwards (DOTween's default is OutQuad).
        public static Ease defaultEaseType = Ease.OutQuad;

        // Sets up, with DOTween's default settings, the hidden object that drives the tweens (a no-op
        // once it is there). There is no tween pool to recycle, safe mode is always on (a tween whose
        // target is destroyed is killed) and nothing is logged but callback errors, so the
        // arguments change nothing here.
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            DOTweenComponent.Create();
        }

        public static Sequence Sequence() { return DOTweenComponent.Add(new Sequence()); }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return DOTweenComponent.Add(new Tweener(null, getter, setter, endValue, duration, default));
        }
    }

    public static class TweenSettingsExtensions
    {
        // Settings are taken only before the tween starts and before it goes into a Sequence.
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.Locked) t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (!t.Locked) t.relative = true;
            return t;
        }

        // loops -1: for ever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (!t.Locked) { t.loops = loops; t.loopType = loopType; }
            return t;
        }

        public static T OnStart<T>(this T t, Action action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }

        // Tweens play on their own from the frame after their creation (autoPlay) and nothing here
        // pauses them, so Play finds them playing already.
        public static T Play<T>(this T t) where T : Tween { return t; }
    }
}
