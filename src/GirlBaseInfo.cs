using UnityEngine;

/// <summary>
/// 女主基础信息
/// </summary>
public class GirlBaseInfo {
    /// <summary>
    /// 名字
    /// </summary>
    public string strName;
    /// <summary>
    /// 三围
    /// </summary>
    public string strSanwei;
    /// <summary>
    /// 身高
    /// </summary>
    public byte byHeight;
    /// <summary>
    /// 年龄
    /// </summary>
    public byte byAge;
    /// <summary>
    /// 语音
    /// </summary>
    public string strVoice;
}
