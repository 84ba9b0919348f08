// Stand-in for the FingerGestures plug-in and its Toolbox base TBComponent (not the plug-in itself): gesture events that the host raises.
using System;
using UnityEngine;

public static class FingerGestures
{
    public enum SwipeDirection { Right, Left, Up, Down }

    static FingerGestures() { Host.onReset += Clear; }

    public static event Action<int, Vector2> OnFingerDown;
    public static event Action<int, Vector2, float> OnFingerUp;
    public static event Action<int, Vector2, Vector2> OnFingerDragBegin;
    public static event Action<int, Vector2, Vector2> OnFingerDragMove;
    public static event Action<int, Vector2> OnFingerDragEnd;
    public static event Action<int, Vector2, SwipeDirection, float> OnFingerSwipe;

    // Host side: one gesture each.
    public static void RaiseFingerDown(int fingerIndex, Vector2 fingerPos) { OnFingerDown?.Invoke(fingerIndex, fingerPos); }
    public static void RaiseFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) { OnFingerUp?.Invoke(fingerIndex, fingerPos, timeHeldDown); }
    public static void RaiseFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) { OnFingerDragBegin?.Invoke(fingerIndex, fingerPos, startPos); }
    public static void RaiseFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) { OnFingerDragMove?.Invoke(fingerIndex, fingerPos, delta); }
    public static void RaiseFingerDragEnd(int fingerIndex, Vector2 fingerPos) { OnFingerDragEnd?.Invoke(fingerIndex, fingerPos); }

    static void Clear()
    {
        OnFingerDown = null;
        OnFingerUp = null;
        OnFingerDragBegin = null;
        OnFingerDragMove = null;
        OnFingerDragEnd = null;
        OnFingerSwipe = null;
    }
}

public class TBComponent : MonoBehaviour
{
    public delegate void EventHandler<T>(T sender);

    public class Message
    {
        public string methodName;

        public Message(string methodName) { this.methodName = methodName; }
    }

    public int FingerIndex { get; set; }
    public Vector2 FingerPos { get; set; }

    // Calls the named method, with this component as its argument or with none, on every
    // component of this object that has it.
    protected void Send(Message msg)
    {
        foreach (Component c in gameObject.components.ToArray())
            if (!Host.Invoke(c, msg.methodName, new object[] { this }))
                Host.Invoke(c, msg.methodName, new object[0]);
    }
}
