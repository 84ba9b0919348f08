// Stand-in for the Unity 4 engine API (not Unity itself): Debug, Screen, SystemInfo, RenderSettings, GUI, Touch, enums, attributes, WWW, Android Java calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here and starting at 960 by 640, unlike Unity, where Screen.width and
        /// Screen.height are read-only and report the real screen or window size.
        /// </summary>
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always true here, unlike Unity, which reports whether the graphics hardware supports
        /// image effects.
        /// </summary>
        public static bool supportsImageEffects { get { return true; } }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }

    public static class GUI
    {
        static readonly HashSet<string> pressed = new HashSet<string>();

        public static void Press(string text) { pressed.Add(text); }
        internal static void ClearFrame() { pressed.Clear(); }

        /// <summary>
        /// Draws nothing and ignores position: it answers true for a label passed to Press since
        /// ClearFrame last ran, whereas Unity draws the button and answers true when the user
        /// clicks it.
        /// </summary>
        public static bool Button(Rect position, string text) { return pressed.Contains(text); }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;

        public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27, A = 97, D = 100 }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    // No server is reachable here: every request ends at once with an error and no text.
    public class WWW
    {
        public WWW(string url) { }

        public string text { get { return ""; } }
    }

    // No Java device is here: each call is recorded; one that answers an object answers a new
    // recording object, one that answers text answers empty text, as a device whose partner
    // server has nothing to offer.
    public class AndroidJavaObject
    {
        public static List<string> calls = new List<string>();

        readonly string className;

        protected AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return Answer<T>(className + "." + methodName); }

        public T GetStatic<T>(string fieldName) { calls.Add(className + "." + fieldName); return Answer<T>(className + "." + fieldName); }

        static T Answer<T>(string name)
        {
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            return default(T);
        }

        void Record(string methodName, object[] args) { calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
