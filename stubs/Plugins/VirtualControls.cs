// Stand-in for the Virtual Controls Suite plug-in (not the plug-in itself): joysticks and buttons found by name, whose axes and pressed state the host sets.
using System.Collections.Generic;
using UnityEngine;

// The registry of one kind of control by its vcName.
public class VCControl<T> : MonoBehaviour where T : VCControl<T>
{
    static readonly Dictionary<string, T> instances = new Dictionary<string, T>();

    static VCControl() { Host.onReset += () => instances.Clear(); }

    public string vcName;

    public static T GetInstance(string vcName)
    {
        T vc;
        return instances.TryGetValue(vcName, out vc) ? vc : null;
    }

    // Registered when enabled, and at Start for a name set after AddComponent.
    protected virtual void OnEnable() { Register(); }
    protected virtual void Start() { Register(); }

    void Register()
    {
        if (!string.IsNullOrEmpty(vcName)) instances[vcName] = (T)this;
    }

    public void clearVcName()
    {
        T vc;
        if (vcName != null && instances.TryGetValue(vcName, out vc) && vc == this) instances.Remove(vcName);
        vcName = null;
    }
}

public class VCAnalogJoystickBase : VCControl<VCAnalogJoystickBase>
{
    // Host side: the stick's deflection, -1..1.
    public float AxisX { get; set; }
    public float AxisY { get; set; }
}

public class VCAnalogJoystickEzgui : VCAnalogJoystickBase { }

public class VCButtonBase : VCControl<VCButtonBase>
{
    // Host side: whether the button is held down.
    public bool Pressed { get; set; }
}

public class VCButtonEzgui : VCButtonBase { }
