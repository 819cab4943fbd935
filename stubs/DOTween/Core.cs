// Stand-in for DOTween (DG.Tweening.Core, DG.Tweening.Plugins.Options): the getter/setter
// delegates of DOTween.To, the hidden object whose Update steps every tween each frame of the
// engine stand-in, and the options of a Vector3 tween.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // Lives on a DontDestroyOnLoad object; made again, with DOTween's default settings, when that
    // object is gone (its tweens go with it, as after EngineHost.Reset()).
    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static DOTweenComponent Create()
        {
            if (instance == null)
            {
                DOTween.defaultEaseType = Ease.OutQuad;
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            return instance;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Create().tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.createdFrame == Time.frameCount) continue;
                // gone into a Sequence, killed with its target, or complete
                if (t.parent != null || t.TargetGone() || t.Step(Time.deltaTime)) tweens.Remove(t);
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    internal struct VectorOptions
    {
        internal int axis;           // 0: all axes, 1: x only, 2: y only
        internal bool snapping;      // values rounded to whole numbers
        internal bool shortRotation; // DORotate Fast: each angle turns the short way
    }
}
