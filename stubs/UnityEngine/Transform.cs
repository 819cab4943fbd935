// Stand-in for the Unity engine: Transform and RectTransform (parent, ordered children, Find,
// positions, scale, rotation as Euler angles; world = parent world + local * parent scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentField;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        internal Vector3 localEulerAngles { get; set; }

        public override Transform transform { get { return this; } }
        public Transform parent { get { return parentField; } set { SetParent(value); } }
        public Transform root { get { return parentField == null ? this : parentField.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        internal Vector3 lossyScale
        {
            get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
        }
        public Vector3 position
        {
            // Parent rotation is ignored: the offset is only scaled and angles simply add. Unity,
            // unlike this stub, also rotates a child's offset by its parent's rotation.
            get { return parentField == null ? localPosition : parentField.position + Vector3.Scale(parentField.lossyScale, localPosition); }
            set { localPosition = parentField == null ? value : Div(value - parentField.position, parentField.lossyScale); }
        }
        public Vector3 eulerAngles
        {
            get { return parentField == null ? localEulerAngles : parentField.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parentField == null ? value : value - parentField.eulerAngles; }
        }

        static Vector3 Div(Vector3 a, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale, euler = eulerAngles;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                localPosition = pos;
                position = pos;
                localScale = parentField == null ? scale : Div(scale, parentField.lossyScale);
                eulerAngles = euler;
            }
            EngineHost.Refresh(gameObject);
        }

        internal void SetParentRaw(Transform p)
        {
            if (parentField != null) parentField.children.Remove(this);
            parentField = p;
            if (p != null) p.children.Add(this);
        }

        // hands place, children and values over to the RectTransform that replaces this one
        internal void MoveTo(Transform r)
        {
            r.localPosition = localPosition; r.localScale = localScale; r.localEulerAngles = localEulerAngles;
            r.children = children;
            foreach (Transform c in children) c.parentField = r;
            if (parentField != null) parentField.children[parentField.children.IndexOf(this)] = r;
            r.parentField = parentField;
            children = new List<Transform>();
            parentField = null;
            destroyed = true;
        }

        // Find("a/b"): by name among the children, inactive ones included
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
