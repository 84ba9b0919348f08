using UnityEngine;

/// <summary>
/// 方法调用结果
/// </summary>
public class MethodResult 
{
    /// <summary>
    /// 返回消息字符串（如 获取游戏名称，获取文件大小）
    /// </summary>
    public string ResultMessage { get; set; }

    /// <summary>
    /// 返回布尔类型结果（CheckGameInstalled，GetCanDownload）
    /// </summary>
    public bool ResultBool { get; set; }

    /// <summary>
    /// 调用方法的pid，方便通知回调
    /// </summary>
    public string Pid { get; set; }

}
