// Stand-in for the Virtual Controls Suite plug-in (not the plug-in itself): joysticks and buttons found by name, whose axes and pressed state the host sets.
using System.Collections.Generic;
using UnityEngine;

public class VCAnalogJoystickBase : MonoBehaviour
{
    static readonly Dictionary<string, VCAnalogJoystickBase> instances = new Dictionary<string, VCAnalogJoystickBase>();

    static VCAnalogJoystickBase() { Host.onReset += () => instances.Clear(); }

    public string vcName;

    // Host side: the stick's deflection, -1..1.
    public float AxisX { get; set; }
    public float AxisY { get; set; }

    public static VCAnalogJoystickBase GetInstance(string vcName)
    {
        VCAnalogJoystickBase vc;
        return instances.TryGetValue(vcName, out vc) ? vc : null;
    }

    // Registered when enabled, and at Start for a name set after AddComponent.
    protected virtual void OnEnable() { Register(); }
    protected virtual void Start() { Register(); }

    void Register()
    {
        if (!string.IsNullOrEmpty(vcName)) instances[vcName] = this;
    }

    public void clearVcName()
    {
        VCAnalogJoystickBase vc;
        if (vcName != null && instances.TryGetValue(vcName, out vc) && vc == this) instances.Remove(vcName);
        vcName = null;
    }
}

public class VCAnalogJoystickEzgui : VCAnalogJoystickBase { }

public class VCButtonBase : MonoBehaviour
{
    static readonly Dictionary<string, VCButtonBase> instances = new Dictionary<string, VCButtonBase>();

    static VCButtonBase() { Host.onReset += () => instances.Clear(); }

    public string vcName;

    // Host side: whether the button is held down.
    public bool Pressed { get; set; }

    public static VCButtonBase GetInstance(string vcName)
    {
        VCButtonBase vc;
        return instances.TryGetValue(vcName, out vc) ? vc : null;
    }

    protected virtual void OnEnable() { Register(); }
    protected virtual void Start() { Register(); }

    void Register()
    {
        if (!string.IsNullOrEmpty(vcName)) instances[vcName] = this;
    }

    public void clearVcName()
    {
        VCButtonBase vc;
        if (vcName != null && instances.TryGetValue(vcName, out vc) && vc == this) instances.Remove(vcName);
        vcName = null;
    }
}

public class VCButtonEzgui : VCButtonBase { }
