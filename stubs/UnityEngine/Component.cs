// Stand-in for the Unity 4 engine API (not Unity itself): Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public bool CompareTag(string tag) { return go.tag == tag; }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (awoken && go.inScene && go.activeInHierarchy) Host.Message(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        /// <summary>
        /// Writes to standard output, whereas Unity's print logs through Debug.Log.
        /// </summary>
        public static void print(object message) { Console.WriteLine(message); }
    }
}
