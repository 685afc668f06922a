/*
 * Supplies the Dolphin update module with storage folders and version strings. All three path
 * getters return Unity's persistent data folder. The resource version is read from the "HotUpdate"
 * player preference, and the program version comes from CurrentBundleVersion.
 */
using GCloud.Dolphin;
using UnityEngine;


/// <summary>
/// 游戏应用的数据接口，供TFDolphin模块访问游戏信息
/// 如果游戏有热更新能力，可以通过实现该接口，向TFDolphin模块提供存放临时文件和下载的游戏数据文件的路径
/// </summary>
public class AppUpdateInfo : DolphinDateInterface
{
    /// <summary>
    /// 用于存放临时文件的路径，如下载的Apollo配置文件等
    /// 建议放在AssertBundle下载路径下
    /// </summary>
    public string GetUpdateTempPath()
    {

        return Application.persistentDataPath;
    }

    /// <summary>
    /// 存放更新数据的目录
    /// </summary>
    public string GetUpdateSourceSavePath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// 存放Apollo配置的路径
    /// </summary>
    public string GetUpdateApolloPath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// 用户数据产生的日志，用于游戏热更新完成，启动后，上报游戏开始启动的事件
    /// </summary>
    public string GetUserDateString()
    {
        return string.Empty;
    }

    /// <summary>
    /// 当前资源版本号
    /// </summary>
    public string GetCurrentSourceVersion()
    {
        string s = PlayerPrefs.GetString("HotUpdate");

        if(s == string.Empty)
        {
            return "0.0.0.0";
        }

        return s;
    }

    /// <summary>
    /// 程序版本号
    /// </summary>
    public string GetCurrentProgramVersion()
    {
        return CurrentBundleVersion.version;
    }
}
