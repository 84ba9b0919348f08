// Stand-in for the Unity 4 engine API (not Unity itself): Application, Resources, TextAsset, Time, Input, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// This can be set here, as can loadedLevelName, internetReachability and
        /// persistentDataPath; in Unity all of these are read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = Host.DesktopPlatform;
        public static NetworkReachability internetReachability { get; set; }
        public static string loadedLevelName { get; set; } = "";
        public static bool quitRequested;

        static string persistentPath;
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                    persistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "stub-game");
                Directory.CreateDirectory(persistentPath);
                return persistentPath;
            }
            set { persistentPath = value; }
        }

        public static void LoadLevel(string name) { Host.pendingLevel = name; }
        /// <summary>
        /// The returned operation has no isDone or progress, and a coroutine that yields it goes on
        /// at once, whereas Unity waits for the load.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
        public static void Quit() { quitRequested = true; }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> registry = new Dictionary<string, Object>();
        public static string root = AppContext.BaseDirectory;

        public static void Register(string path, Object asset)
        {
            registry[path] = asset;
            if (asset is GameObject g) g.MakeAsset();
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            Object found;
            if (registry.TryGetValue(path, out found)) return type.IsInstanceOfType(found) ? found : null;
            // Besides registered objects, only TextAssets read from .xml or .txt files under
            // root/Assets/Resources are found, whereas Unity loads any asset type.
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (string ext in new[] { ".xml", ".txt" })
            {
                string file = Path.Combine(root, "Assets", "Resources", path + ext);
                if (File.Exists(file))
                    return new TextAsset { name = Path.GetFileNameWithoutExtension(file), bytes = File.ReadAllBytes(file) };
            }
            return null;
        }

        /// <summary>
        /// Unloads nothing.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Touch[] touchList = new Touch[0];

        public static bool anyKey { get { return keysDown.Count > 0 || touchList.Length > 0; } }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        internal static void Clear()
        {
            keysDown.Clear();
            touchList = new Touch[0];
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal Coroutine waitFor;
        internal bool done;
        internal int startFrame;
    }

    public class AsyncOperation : YieldInstruction { }
}
