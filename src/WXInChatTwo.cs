/*
 * Handles taps on a friend entry in the micro-chat list: pressing and releasing drive the entry's
 * FriendMes animations, and a click opens the second chat screen. The first accepted click loads
 * that screen's canvas and parents it under the main camera. Later clicks reuse the stored ChatTwo
 * object, refill its head image, history and pending lines, then slide the list panel away.
 * MicroChatPanel.byWhatState gates clicks: zero blocks them, and each accepted click sets it to
 * zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 玩版的微聊-聊天2  妇女身上脚本，，，
/// </summary>
public class WXInChatTwo : MonoBehaviour,IPointerClickHandler,IPointerDownHandler,IPointerUpHandler
{
    /// <summary>
    /// 此妇女脚本
    /// </summary>
    public FriendMes FriendMesScript;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }


    #region 响应UGUI事件


    public void OnPointerDown(PointerEventData eventData)
    {
        FriendMesScript.PressAni();
    }

    public void OnPointerUp(PointerEventData eventaData)
    {
        FriendMesScript.NormalAni();
    }

    /// <summary>
    /// 按下微聊-聊天2的按钮
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        // The click sound plays before the state check, so even ignored clicks are heard.
        MainAudioSources.Instance.PlayEffectSound(eButtons.botton);
        if (MicroChatPanel.Instance.byWhatState == 0)
        {
            return;
        }
		
        // The chosen woman is stored in a static field before the screen is built or reopened.
        // State is then set to zero, so further clicks return early until other code changes it.
        MicroChatPanel.byWitchWomen = FriendMesScript.byWitchWoman;
        MicroChatPanel.Instance.byWhatState = 0;        
        // ChatTwo is null only before the first load; once the callback assigns it, later clicks
        // take the reopen path.
        if (MicroChatPanel.Instance.ChatTwo == null)
        {
            CreateChatTwo();
        }
        else
        {
            StartCoroutine(OpenChatTwo());
        }
    }


    /// <summary>
    /// 创建微聊聊天2界面
    /// </summary>
    void CreateChatTwo()
    {
        MicroChatPanel.Instance.womanSprite = FriendMesScript._headIcon.texture;
        UIResourceLoadMgr.LoadUIPanel("MicroChat/MicorChatTwoCanvas", delegate (UnityEngine.Object o, object[] objs)
        {
            MicroChatPanel.Instance.ChatTwo = o as GameObject;
            // The second SetParent leaves the canvas under the main camera's transform; scale and
            // local position are then reset so it sits at the camera origin at unit size.
            MicroChatPanel.Instance.ChatTwo.transform.SetParent(MicroChatPanel.Instance.transform.parent);
            MicroChatPanel.Instance.ChatTwo.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
            MicroChatPanel.Instance.ChatTwo.transform.localScale = Vector3.one;
            MicroChatPanel.Instance.ChatTwo.transform.localPosition = Vector3.zero;
        }, new object[0]);
    }
    /// <summary>
    /// 开启微聊聊天2界面
    /// </summary>
    /// <returns></returns>
    IEnumerator OpenChatTwo()
    {
        //为聊天2界面设置头像，初始化历史记录信息和初始化待说的话
        WXDragPanel.Instance.SetWomanHeadSprite(FriendMesScript._headIcon.texture);
        StartCoroutine(WXDragPanel.Instance.InitHistroyMes());
        // Pending lines are prepared only when TimeCount is not waiting to receive a reply.
        if (!TimeCount.Instance.IsWaitRecive)
        {
            StartCoroutine(WXDragPanel.Instance.WantSayContent());
        }

        MicroChatTwoPanel.Instance._canvas.enabled = true;

        // One frame passes after the canvas is enabled before the list slides right to left and
        // the panel opens.
        yield return null;
        MicroChatPanel.Instance.RightToLeft();
        MicroChatTwoPanel.Instance.Open();
    }
    
    #endregion
}
