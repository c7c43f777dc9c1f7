// Stand-in for Unity's GameObject (the engine is not on this machine): a named node with a
// RectTransform, components, active state, lookups by type and name, and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        readonly RectTransform rect = new RectTransform();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Attach(rect);
            EngineHost.objects.Add(this);
        }

        public Transform transform => rect;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (rect.parentT is null || rect.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value || destroyed) return;
            bool was = activeInHierarchy;
            self = value;
            EngineHost.HierarchyChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        // Awake runs at once when the object is active in the hierarchy.
        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (c is MonoBehaviour b && activeInHierarchy) EngineHost.Awaken(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Itself first, then its children depth first; active objects only.
        public T GetComponentInChildren<T>() => activeInHierarchy ? Search<T>(this) : default;

        // Itself and its active children, depth first (the host's screen print walks these).
        public T[] GetComponentsInChildren<T>()
        {
            var all = new List<T>();
            if (activeInHierarchy) Collect(this, all);
            return all.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> all)
        {
            all.AddRange(go.GetComponents<T>());
            foreach (var child in go.rect.children)
                if (child.go.self) Collect(child.go, all);
        }

        static T Search<T>(GameObject go)
        {
            var found = go.GetComponent<T>();
            if (found != null) return found;
            foreach (var child in go.rect.children)
                if (child.go.self && (found = Search<T>(child.go)) != null) return found;
            return default;
        }

        // "name" or "a/b/c"; active objects only, first created first.
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            string first = slash < 0 ? name : name.Substring(0, slash);
            foreach (var go in EngineHost.objects)
            {
                if (go.name != first || !go.activeInHierarchy) continue;
                if (slash < 0) return go;
                var t = go.transform.Find(name.Substring(slash + 1));
                if (t is not null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }

        public void SendMessage(string methodName) => Send(methodName, false, null);
        public void SendMessage(string methodName, object value) => Send(methodName, true, value);

        void Send(string methodName, bool hasArg, object arg)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var c in components.ToArray())
                {
                    var m = EngineHost.FindMethod(c.GetType(), methodName);
                    if (m == null || c.destroyed) continue;
                    received = true;
                    EngineHost.Call(c, m, hasArg, arg);
                }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }
    }
}
