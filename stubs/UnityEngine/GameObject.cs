// Stand-in for the Unity 4 engine API (not Unity itself): GameObject.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        internal static List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool asset, dontDestroy, activeSelfValue = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool join)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            if (join) live.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string tag) { return this.tag == tag; }

        internal bool inScene { get { return !asset && !destroyed; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            if (!value && inScene && activeInHierarchy) Host.Deactivate(this);
            activeSelfValue = value;
            if (value && inScene && activeInHierarchy) Host.Activate(this);
        }

        // This object and its descendants, parents first; with activeOnly, inactive branches are skipped.
        internal List<GameObject> Tree(bool activeOnly)
        {
            var list = new List<GameObject>();
            AddTree(list, activeOnly);
            return list;
        }

        void AddTree(List<GameObject> list, bool activeOnly)
        {
            if (activeOnly && !activeSelfValue) return;
            list.Add(this);
            foreach (Transform child in transform.children) child.gameObject.AddTree(list, activeOnly);
        }

        internal void MakeAsset()
        {
            foreach (GameObject g in Tree(false))
            {
                g.asset = true;
                live.Remove(g);
            }
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches, whereas Unity's Find also takes a path with '/' between
            // names.
            foreach (GameObject g in live)
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type) return c;
            return null;
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (inScene && activeInHierarchy) Host.Awaken(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string type)
        {
            Type t = FindComponentType(type);
            return t == null ? null : AddComponent(t);
        }

        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

        static Type FindComponentType(string name)
        {
            Type found;
            if (typesByName.TryGetValue(name, out found)) return found;
            found = typeof(Object).Assembly.GetType("UnityEngine." + name);
            if (found == null || !typeof(Component).IsAssignableFrom(found))
            {
                found = null;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
                    if (found != null) break;
                }
            }
            if (found != null) typesByName[name] = found;
            return found;
        }
    }
}
