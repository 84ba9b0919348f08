/*
 * Fills in a prompt that offers a free game download keyed by a pid, and handles the yes and no
 * answers. SetPid must run before Start, because Start reads pid to pick the game name, size and
 * message. Both answer handlers destroy the parent prompt afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreeDownLoadGame : MonoBehaviour {
    public GameObject parent;
    public SpriteText myText;

    private static Dictionary<string, int> bl;
    private string pid = string.Empty;
	// Use this for initialization
	void Start () {
        string gameName = pid;
        string size = "888";
        // Off Android, or for pid "404", the game name stays the pid itself and the size stays the
        // fixed "888".
        if (Application.platform == RuntimePlatform.Android)
        {
            if (pid != "404")
            {
                gameName = PlayOtherGames.GetGameName(pid);
                size = PlayOtherGames.GetFileSize(pid);
            }
        }

        // "404" marks the no-network case, and it is the only case that does not call
        // MissionBegin.
        switch (pid) {
            case "000":
                TestTalkingData.MissionBegin(pid);
                myText.Text = "本游戏没有任何付费设置，为了支持我们的开发工作，免费下载【" + gameName + "】(" + size + ")即可开放所有关卡！";
                break;
            case "404":
                myText.Text = "激活功能需要联网，请检测网络！";
                break;
            default:
                TestTalkingData.MissionBegin(pid);
                myText.Text = "免费下载【" + gameName + "】(" + size + ")即可获得此道具！";
                break;
        }
    }
    void Update()
    {
        
    }
    private void EZYes()
    {
        // On Android the download coroutine runs through PlayOtherGames; elsewhere a
        // DownAndInstallPBFrame prefab is loaded at z -8, and its named child receives the pid
        // instead.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (pid == "404") { }
            else if (Application.platform == RuntimePlatform.Android)
            {
                StartCoroutine(PlayOtherGames.InvokeMethod(pid, PlayOtherGames.Methods.DownLoad, null));
            }
        }else
        {
            GameObject downgametemp = (GameObject)Instantiate(Resources.Load("UI/Public/DownAndInstallPBFrame"));
            downgametemp.transform.position = new Vector3(0, 0, -8);
            DownAndInstallPBGame downgame = downgametemp.transform.FindChild("DownAndInstallPBFrame").
            GetComponent<DownAndInstallPBGame>();
            downgame.SetPid(pid);
        }
        Destroy(parent);
    }
    private void EZNo()
    {
        if (pid == "404") { }
        else if (Application.platform == RuntimePlatform.Android)
        {
            TestTalkingData.MissionFailed(pid, "不下载游戏");
        }
        Destroy(parent);
    }

    public void SetPid(string s)
    {
        pid = s;
    }

    
}
