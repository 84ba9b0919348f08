using UnityEngine;

/// <summary>
/// 服务器获取数据模型
/// </summary>
public class MyServerModel 
{
    /// <summary>
    /// 游戏对应的符串 
    /// </summary>
    public string pointId { get; set; }

    /// <summary>
    /// 游戏对应的URL 
    /// </summary>
    public string address { get; set; }

    /// <summary>
    /// 游戏对应的游戏名称 
    /// </summary>
    public string gameName { get; set; }
  
    /// <summary>
    /// 游戏对应的包名称
    /// </summary>
    public string packageName { get; set; }


    /// <summary>
    /// 游戏是否可以下载 
    /// </summary>
    public string canDownLoad { get; set; }

    /// <summary>
    /// 游戏对应的游戏APK大小 
    /// </summary>
    public string size { get; set; }
}
