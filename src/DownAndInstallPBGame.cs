/*
 * Shows a download or install status label chosen from flags that are hidden from the Inspector,
 * so code must set them before Start. If several flags are set, the later check wins, so
 * isInstallFinish overrides the others.
 */
using UnityEngine;

//游戏按钮下载
public class DownAndInstallPBGame : MonoBehaviour {
    public GameObject parent;
    public SpriteText text;
    [HideInInspector]
    public bool isDown;
    [HideInInspector]
    public bool isInstall;
    [HideInInspector]
    public bool isInstallFinish;
    private string pid = string.Empty;
    void Start () {
        if (isDown)
        {
            text.Text = "下载中...";
        }
        if (isInstall)
        {
            text.Text = "安装中...";
        }
        if (isInstallFinish)
        {
            text.Text = "安装完成";
        }
    }
    void Update()
    {

    }
    public void SetPid(string s) {
        pid = s;
    }

}
