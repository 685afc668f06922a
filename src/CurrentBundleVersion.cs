/*
 * Holds fixed build constants read by other code: an internal bundle number, a display version
 * string, a channel number, a server host and port, and several web endpoints.
 */
using System;
using Object = System.Object;

/// <summary>
/// 每次发如新版本，功能和逻辑上与之前不能兼容，需要修改内部版本号
/// ipa 上传到itunes需要每次升级此版本号
/// 下面以驼峰形式命名变量，方便客户端使用，其他都是UNIX
/// </summary>
public static class CurrentBundleVersion
{
    /// <summary>
    /// ManagerScript.ReLoginServer sends this as the version field of its login request.
    /// </summary>
    public static readonly UInt16 bundle = 29; //是个版本号
    public static readonly string version = "1.1.10.0"; //此版本用于SOHO版本更新提示
    public static readonly uint ChannelId = 62834; //渠道号
    public static readonly string download = "http://cdn.studio.example"; //更新的LINK
    /// <summary>
    /// ManagerScript.ReLogin_Quick connects to this host and port pair.
    /// </summary>
    public static readonly string serverip = "server.studio.example";
    public static readonly int serverport = 6677;
    public static readonly string loginServerIp = "http://www.studio.example/platform_heart_en/sms/";
    public static readonly string webServerIp = "http://api.studio.example/";
    public static readonly string webGameServerIp = "http://s2.studio.example/";
    public static readonly string webGameServerIP2 = "http://subscribe.s6.studio.example/";
}
