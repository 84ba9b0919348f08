// Stand-in for the Unity 4 engine API (not Unity itself): Object (null test, Destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject g = obj as GameObject ?? (obj as Component).gameObject;
            g.dontDestroy = true;
        }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)CopyObject(original, map, typeof(object));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CopyTree(source, map);
            // Every instance field declared between a component's class and Component is copied,
            // private and NonSerialized ones included, whereas Unity's Instantiate copies only
            // serialized fields and leaves the others at their defaults.
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map, typeof(Component));
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            root.transform.localRotation = rotation ?? source.transform.rotation;
            Host.Join(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var g = new GameObject(source.name, false);
            g.tag = source.tag;
            g.activeSelfValue = source.activeSelf;
            Transform st = source.transform, t = g.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[source] = g;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.parentTransform = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        // Copies the instance fields declared below `stop` in the class chain, remapping references.
        static void CopyFields(object from, object to, Dictionary<object, object> map, Type stop)
        {
            for (Type t = from.GetType(); t != stop && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object CopyObject(object v, Dictionary<object, object> map, Type stop)
        {
            object copy = memberwiseClone.Invoke(v, null);
            map[v] = copy;
            CopyFields(v, copy, map, stop);
            return copy;
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object found;
            if (map.TryGetValue(v, out found)) return found;
            Type t = v.GetType();
            if (v is Object || v is string || v is Delegate || t.IsValueType) return v;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                map[v] = n;
                if (!t.GetElementType().IsValueType)
                    for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (object x in (IList)v) n.Add(Remap(x, map));
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var n = (IDictionary)Activator.CreateInstance(t);
                map[v] = n;
                foreach (DictionaryEntry e in (IDictionary)v) n[Remap(e.Key, map)] = Remap(e.Value, map);
                return n;
            }
            if (t.Assembly == typeof(Object).Assembly) return CopyObject(v, map, typeof(object));
            return v;
        }
    }
}
