using UnityEngine;

/// <summary>
/// Data for one draw event.
/// </summary>
public class DrawMainVo {
    public int id;              // 活动唯一ID
    public string name;         // 活动名称
    public string image;        // 活动图片
    public string left_image;   // 左边查看图片
    public string right_image;  // 右边查看图片
}
