/*
 * One entry in the head picker list. SetHead stores the order number and loads the picture,
 * marking the entry selected if it matches the role's current head. IsUnlock locks the entry by
 * the first girl's day count. Clicking a locked entry shows its description. Clicking an unlocked
 * one sends the change both by HTTP and as a CTS_SetHead message, and records this entry as
 * SettingHeads.NowSH.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 头像选择按钮
/// </summary>
public class SettongHead : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public RawImage _headImg;
    public Image _selectImg;
    public Image _lockImg;
    public Animation _animation;

    public byte by_order;

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetHead(byte order)
    {
        by_order = order;
        IESetHead();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void Click()
    {
        if (_lockImg.enabled)
        {
            SettingPanel.Instance.SettingHeadsScript.SetDesTxt(by_order);
        }
        else
        {
            // While bIsSendHead is true, a change has already been sent, so further clicks return
            // here.
            if (SettingPanel.Instance.bIsSendHead)
                return;

            SettingPanel.Instance.SettingHeadsScript.SetDesTxtNull();

            // 请求服务区头像，如果成功则客户端在请求
            WWWForm post = new WWWForm();
            post.AddField("image", by_order);
            NetLinkerManager.Http_Post_Bytes_Sign("user/image", post, null, null, 5);

            ProtoMain.CTS_SetHead proto = new ProtoMain.CTS_SetHead();
            proto.type = 0;
            proto.id = by_order;
            ManagerScript.Instance.m_ClientNetwork.Send(proto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SetHead);
            SettingPanel.Instance.bIsSendHead = true;
            SettingPanel.Instance.SettingHeadsScript.NowSH = this;
        }
    }

    private void IESetHead()
    {
        string headName = string.Format("touxiang_man_{0}", by_order);
        UIResourceLoadMgr.LoadAsset_Texture(headName, new OptionalSingleParams((o) => {
            // This check runs in the load callback, so the selected mark and LastSH are set only
            // after the picture arrives.
            if (GameMain.m_RoleData.BinaryData.Head == by_order)
            {
                _selectImg.enabled = true;
                SettingPanel.Instance.SettingHeadsScript.LastSH = this;
            }
        }), _headImg);
    }

    public void Select()
    {
        SettingPanel.Instance.SettingHeadsScript.LastSH = this;
        _selectImg.enabled = true;
    }

    public void DisSelect()
    {
        _selectImg.enabled = false;
    }

    public void IsUnlock(byte unlockDay)
    {
        // For example, Day 5 with unlockDay 5 unlocks the entry, while Day 4 keeps the lock shown.
        if (GameMain.m_GirlInfo[0].Day >= unlockDay)
        {
            _lockImg.enabled = false;
        }
        else
        {
            _lockImg.enabled = true;
        }
    }
}
