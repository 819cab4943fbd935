// Stand-in for DOTween (DG.Tweening): the Transform and SpriteRenderer shortcuts the game's scripts
// call. Each is a Vector3 tween on the target's value; a tween dies with its target.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.position, v => target.position = v, endValue, duration, new VectorOptions { snapping = snapping });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.position, v => target.position = v, new Vector3(endValue, 0, 0), duration, new VectorOptions { axis = 1, snapping = snapping });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.position, v => target.position = v, new Vector3(0, endValue, 0), duration, new VectorOptions { axis = 2, snapping = snapping });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, new VectorOptions { snapping = snapping });
        }

        // Fast: to the given angles the short way; LocalAxisAdd: the angles are added to the
        // present ones (exact for turns about one axis, the only ones the scripts make).
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener t = Make(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, new VectorOptions { shortRotation = mode == RotateMode.Fast });
            if (mode == RotateMode.LocalAxisAdd) t.relative = true;
            return t;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, default);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localScale, v => target.localScale = v, new Vector3(0, endValue, 0), duration, new VectorOptions { axis = 2 });
        }

        // Alpha only, carried in x.
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Make(target, () => new Vector3(target.color.a, 0, 0), v => { Color c = target.color; c.a = v.x; target.color = c; }, new Vector3(endValue, 0, 0), duration, default);
        }

        static Tweener Make(Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, VectorOptions options)
        {
            return DOTweenComponent.Add(new Tweener(target, getter, setter, endValue, duration, options));
        }
    }
}
