/*
 * Asks whether to install a downloaded game and shows a fixed placeholder name. Declining reports
 * a failed mission on Android for the pid passed in through SetPid.
 */
using UnityEngine;

//游戏按钮下载完成是否安装
public class SureInstallGame : MonoBehaviour {
    public GameObject parent;
    public SpriteText text;
    private string pid = string.Empty;
    void Start () {
        string gameName = "XXX";
        text.Text = "【"+ gameName + "】游戏下载完成，是否安装游戏？";
    }
    void Update()
    {

    }
    private void EZNo()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            TestTalkingData.MissionFailed(pid, "不下载游戏");
        }
    }

    private void EZYes()
    {

    }

    public void SetPid(string s)
    {
        pid = s;
    }
}
