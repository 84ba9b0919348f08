// Stand-in for the EZ GUI plug-in (not EZ GUI itself): labels, progress bars, buttons that call back by method name, panels and scroll lists (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string text { get; set; }
    public string Text { get { return text; } set { text = value; } }
}

public class UIProgressBar : MonoBehaviour
{
    float value;

    // A bar is empty at 0 and full at 1, and keeps its value between them.
    public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

public class UIPanelManager : MonoBehaviour { }

public class UIListItem : MonoBehaviour { }

public class UIScrollList : MonoBehaviour
{
    public List<GameObject> items = new List<GameObject>();

    public void AddItem(GameObject item) { items.Add(item); }
}

public class UIButton : MonoBehaviour
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke;

    // Host side: a tap on the button. Calls methodToInvoke on scriptWithMethodToInvoke by name,
    // private or not.
    public void Click() { EZClick.Invoke(scriptWithMethodToInvoke, methodToInvoke); }
}

public class UIBtnChangePanel : MonoBehaviour
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke;
    public UIPanelManager panelManager;
    public string panel;

    // Host side: a tap on the button (the panel switch itself is the plug-in's and not done here).
    public void Click() { EZClick.Invoke(scriptWithMethodToInvoke, methodToInvoke); }
}

static class EZClick
{
    internal static void Invoke(MonoBehaviour script, string method)
    {
        if (script == null || string.IsNullOrEmpty(method)) return;
        if (!Host.Invoke(script, method, new object[0]))
            Debug.LogError("EZ GUI: no method " + method + " on " + script.GetType().Name);
    }
}
