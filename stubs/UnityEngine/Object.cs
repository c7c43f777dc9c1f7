// Stand-in for Unity's UnityEngine.Object (the engine is not on this machine): names, Unity's null
// semantics for destroyed objects, Destroy, Instantiate (a deep copy of a GameObject tree whose
// references into the tree point at the copies) and FindObjectOfType.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (a is null) return b is null || b.destroyed;
            if (b is null) return a.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame in which the delay has passed.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!obj) return;
            if (obj is Transform)
            {
                Debug.Log("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
                return;
            }
            EngineHost.ScheduleDestroy(obj, t);
        }

        public static Object Instantiate(Object original) => Cloner.Clone(original);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in EngineHost.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    // Instantiate: copies the tree, every component and its fields (the engine's own base classes
    // keep their state to themselves), then points references into the original at the copies.
    static class Cloner
    {
        static readonly HashSet<Type> engineTypes = new HashSet<Type> {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };

        internal static Object Clone(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.local = source.transform.position;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.SetActive(source.activeSelf); // the copy was built inactive; this wakes it
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.self = parent is not null && src.self;
            go.transform.SetParentRaw(parent);
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(cc);
                if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
                map[c] = cc;
            }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); !engineTypes.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var copy) ? copy : o;
                case UnityEvent e:
                    return e.CloneWith(target => (Object)Remap(target, map));
                case Array a:
                    var arr = (Array)a.Clone();
                    if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                default:
                    return value;
            }
        }
    }
}
