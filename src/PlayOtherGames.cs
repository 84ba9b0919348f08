/*
 * Answers questions about other games identified by a pid, using a server record fetched once per
 * pid and cached in a static list. InvokeMethod is the entry point and must be run as a coroutine:
 * it fills the cache if needed, dispatches on the requested method and hands a MethodResult to the
 * callback. The query methods read only the cache, and their Android activity calls check packages
 * or start downloads. Init binds the current activity and routes PlayGameSDK's notifications into
 * OtherGameInstalled and OtherGameInstallCancel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 玩其他游戏类
/// </summary>
public class PlayOtherGames
{
    
    /// <summary>
    /// 其他游戏安装回调
    /// </summary>
    /// <param name="pid">游戏服务器配置标识</param>
    public delegate void PlayGameInstallHandler(string pid);

    /// <summary>
    /// 方法结果回调
    /// </summary>
    public delegate void MethodResultCallBackHandler(MethodResult mr);

    public static PlayGameInstallHandler OtherGameInstalled;
    public static PlayGameInstallHandler OtherGameInstallCancel;

    /// <summary>
    /// 调用接口的方法类型
    /// </summary>
    public enum Methods
    {
        /// <summary>
        /// 判断游戏是否安装
        /// </summary>
        CheckGameInstalled,
        /// <summary>
        /// 获取游戏名称
        /// </summary>
        GetGameName,
        /// <summary>
        ///  判断游游戏APK文件是否可以下载。
        /// </summary>
        GetCanDownload,
        /// <summary>
        /// 开始下载游戏APK
        /// </summary>
        DownLoad,
        /// <summary>
        ///获取游戏游戏APK大小
        /// </summary>
        GetFileSize
    }



    /// <summary>
    /// Both are set together by Init, which uses a null unityPlayer to tell that setup has not yet
    /// run.
    /// </summary>
    static AndroidJavaClass unityPlayer;
    static AndroidJavaObject curActivity;

    /// <summary>
    /// Searched linearly by pointId; entries are added here but never removed.
    /// </summary>
    static List<MyServerModel> list = new List<MyServerModel>();



    /// <summary>
    /// 调用初始化方法
    /// </summary>
    static void Init()
    {
        // The body runs once. It assigns with =, so it replaces any handler already set on
        // PlayGameSDK.
        if (unityPlayer == null)
        {
            unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            PlayGameSDK.GameInstalled = GameInstall;
            PlayGameSDK.GameInstallCancel = GameInstallCancel;
        }
    }


    /// <summary>
    /// 调用其他游戏对应pid的方法
    /// </summary>
    /// <param name="pid">标识</param>
    /// <param name="method">方法类型</param>
    /// <param name="callback">方法结果回调</param>
    public static IEnumerator InvokeMethod(string pid, Methods method, MethodResultCallBackHandler callback)
    {
        // 调用初始化
        Init();

        // 从服务获取数据
        bool level = false;

        // A cached pid skips the network request.
        foreach (MyServerModel item in list)
        {
            if (item.pointId == pid)
            {
                level = true;
                break;
            }
        }


        if (!level)
        {
            WWW w = new WWW("https://games.example/GameCenter/BillingServlet?pointId=" + pid);
            // Suspends the coroutine until the request finishes.
            yield return w;
            string s = w.text;
            // The activity turns the response into '|'-separated text read by position, so
            // "a|true|Name|pkg|p1|12MB" gives six parts. With fewer than six parts nothing is
            // cached, and later queries fall back to their defaults.
            string json = curActivity.Call<string>("GetServerModel", s);
            string[] par = json.Split('|');
            if (par.Length >= 6)
            {

                //判断是列表里面是否存在
                bool b = false;
                // Checked again because another InvokeMethod for the same pid may have cached it
                // while this one waited on the request.
                foreach (MyServerModel item in list)
                {
                    if (item.pointId == pid)
                    {
                        b = true;
                        break;
                    }
                }

                if (!b)
                {
                    MyServerModel m = new MyServerModel();
                    m.address = par[0];
                    m.canDownLoad = par[1];
                    m.gameName = par[2];
                    m.packageName = par[3];
                    m.pointId = par[4];
                    m.size = par[5];
                    list.Add(m);
                }
            }

        }


        // Only the field that matches the method is set; the others stay false or null, and
        // DownLoad sets neither.
        MethodResult mr = new MethodResult();
        switch (method)
        {
            case Methods.CheckGameInstalled:
                mr.ResultBool = CheckGameInstalled(pid);
                break;
            case Methods.GetGameName:
                mr.ResultMessage = GetGameName(pid);
                break;
            case Methods.GetCanDownload:
                mr.ResultBool = GetCanDownload(pid);
                break;
            case Methods.DownLoad:
                DownLoad(pid);
                break;
            case Methods.GetFileSize:
                mr.ResultMessage = GetFileSize(pid);
                break;
            default:
                break;
        }
        mr.Pid = pid;

        if (callback != null)
        {
            // The callback receives the result directly. Yielding mr afterwards also leaves it as
            // the enumerator's last value.
            callback(mr);
        }
        yield return mr;
    }



    static void GameInstallCancel(string pid)
    {
        // Passes the cancel notification on with its string unchanged.
        if (OtherGameInstallCancel != null)
            OtherGameInstallCancel(pid);

    }


    /// <summary>
    /// 游戏安成后执行
    /// </summary>
    /// <param name="packageName"></param>
    static void GameInstall(string packageName)
    {

        // The install notification carries a package name, which the first cached record with that
        // package maps back to its pointId. Packages that are not cached raise nothing.
        foreach (MyServerModel item in list)
        {
            if (item.packageName == packageName)
            {
                if (OtherGameInstalled != null)
                {
                    OtherGameInstalled(item.pointId);
                }
                break;
            }
        }
    }

    /// <summary>
    /// 判断游戏是否安成
    /// </summary>
    /// <param name="pid"></param>
    static bool CheckGameInstalled(string pid)
    {
        Init();
        // An uncached pid still sends an empty package name to CheckPackage.
        string packageName = string.Empty;
        foreach (var item in list)
        {
            if (item.pointId == pid)
            {
                packageName = item.packageName;
                break;
            }
        }
        string result = curActivity.Call<string>("CheckPackage", packageName);
        // The activity answers with text; bool.Parse accepts "true" or "false" in any letter case
        // and throws on anything else.
        return bool.Parse(result);
    }

    /// <summary>
    /// 获取游戏名称
    /// </summary>
    public static string GetGameName(string pid)
    {
        Init();
        string gameName = string.Empty;
        foreach (var item in list)
        {
            if (item.pointId == pid)
            {
                gameName = item.gameName;
                break;
            }
        }
        // Returns an empty string when the pid is not cached.
        return gameName;
    }

    /// <summary>
    /// 下载游戏
    /// </summary>
    /// <param name="pid"></param>
    static void DownLoad(string pid)
    {
        Init();
        MyServerModel model = null;
        foreach (var item in list )
        {
            if (item.pointId == pid)
            {
                model = item ;
                break;
            }
        }


        // No download starts for an uncached pid.
        if (model != null)
        {
            curActivity.Call("BeginDownLoad", model.address, model.gameName, model.pointId);
        }
    }

    /// <summary>
    /// 游戏是否可以下载
    /// </summary>
    /// <param name="pid"></param>
    static bool GetCanDownload(string pid)
    {
        Init();
        foreach (var item in list)
        {
            if (item.pointId == pid)
            {
                // The flag is cached as text, so bool.Parse throws unless it reads true or false.
                return bool.Parse(item.canDownLoad);
            }
        }

        // An uncached pid reports that the game cannot be downloaded.
        return false;

    }
    /// <summary>
    /// 获取游戏大小
    /// </summary>
    /// <param name="pid"></param>
    public static string GetFileSize(string pid)
    {
        Init();
        foreach (var item in list)
        {
            if (item.pointId == pid)
            {
                return item.size;
            }
        }

        // Returned when the pid is not cached; otherwise the server's size text is returned as is.
        return "unknown";
    }
}
