using UnityEngine;

/// <summary>
/// Notify listeners of long press events
/// </summary>
[AddComponentMenu("FingerGestures/Toolbox/LongPress")]
public class TBLongPress : TBComponent
{
    public TBComponent.Message message = new TBComponent.Message("OnLongPress");


    /// <summary>
    /// OnLongPress event
    /// </summary>
    public event EventHandler<TBLongPress> OnLongPress;

    /// <summary>
    /// Raise a long press event 
    /// </summary>
    /// <param name="fingerIndex">The finger causing this long press</param>
    /// <param name="fingerPos">The screen position of the long press</param>
    public bool RaiseLongPress(int fingerIndex, Vector2 fingerPos)
    {
        // Set before notifying so event handlers and message receivers can read the finger index
        // and position from this component.
        FingerIndex = fingerIndex;
        FingerPos = fingerPos;
        if (OnLongPress != null)
        {
            OnLongPress.Invoke(this);
        }

        Send(message);
        // Always reports handled, with no filtering.
        return true;
    }
}
