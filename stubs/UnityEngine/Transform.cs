// Stand-in for Unity's Transform and RectTransform (the engine is not on this machine): the parent
// and child tree, plus a plain 2D layout in screen pixels: world position = the parent's world
// position + anchoredPosition3D (anchors and sizeDelta are kept but play no part in it).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local;

        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 eulerAngles { get; set; }

        // Assigning the parent keeps the local position (anchoredPosition3D).
        public Transform parent { get => parentT; set => SetParent(value, false); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            bool was = go.activeInHierarchy;
            SetParentRaw(p);
            if (worldPositionStays) position = world;
            EngineHost.HierarchyChanged(go, was);
        }

        internal void SetParentRaw(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        public Vector3 position
        {
            get => parentT is null ? local : parentT.position + local;
            set => local = parentT is null ? value : value - parentT.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // "a/b/c": children by name, active or not.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.Find(c => c.go.name == part)) is null) return null;
            return t;
        }

        internal virtual void CopyFrom(Transform t)
        {
            local = t.local;
            localScale = t.localScale;
            eulerAngles = t.eulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D { get => local; set => local = value; }
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            var r = (RectTransform)t;
            anchorMin = r.anchorMin;
            anchorMax = r.anchorMax;
            sizeDelta = r.sizeDelta;
        }
    }
}
