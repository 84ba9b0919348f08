using UnityEngine;

/// <summary>
/// Notify listeners of tap gestures and provide delegates
/// </summary>
[AddComponentMenu("FingerGestures/Toolbox/Tap")]
public class TBTap : TBComponent
{
    /// <summary>
    /// Number of taps this component answers to, for example 2 for double taps.
    /// </summary>
    public int tapCount = 1;

    public TBComponent.Message message = new TBComponent.Message("OnTap");

    /// <summary>
    /// OnTap event
    /// </summary>
    public event EventHandler<TBTap> OnTap;

    /// <summary>
    /// Raise a tap event 
    /// </summary>
    /// <param name="fingerIndex">The finger causing this tap</param>
    /// <param name="fingerPos">The screen position of the tap</param>
    /// <param name="tapCount">The tap count</param>
    public bool RaiseTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        // With tapCount 2, a single tap returns false and notifies no one, leaving FingerIndex and
        // FingerPos unchanged.
        if (tapCount != this.tapCount)
            return false;

        FingerIndex = fingerIndex;
        FingerPos = fingerPos;
        if (OnTap != null)
        {
            OnTap.Invoke(this);
        }

        Send(message);
        return true;
    }
}
