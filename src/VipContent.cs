/*
 * Fills one VIP page from the VipPanel JSON entry for a level: the level text, benefit lines,
 * reward icon and which claim button shows. VipFanYe starts SetValue as a coroutine on whichever
 * of two pages is off screen. by_page remembers the index, so SetGiftBtnGrey only greys the page
 * that was filled for that level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using LitJson;

public class VipContent : MonoBehaviour
{
    public Text[] arr_mes;
    public Image rewardImg;
    public GameObject rewardObj;
    public GameObject RewardBtn;
    public GameObject RewardGreyBtn;
    [HideInInspector]
    public int id;
    public Transform LeftTrans;
    /// <summary>
    /// Zero-based VipJson index last shown by SetValue.
    /// </summary>
    byte by_page;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public IEnumerator SetValue(byte witchLevel)
    {
        JsonData _vipData = VipPanel.Instance.VipJson[witchLevel];
        VipPanel.Instance._showLevelText.text = _vipData["level"].ToString();
        by_page = witchLevel;
        // Each text slot shows one "vip" entry and slots past the list are disabled; with 10 slots
        // and 4 entries, slots 4 to 9 are hidden.
        for (int i = 0; i < arr_mes.Length; i++)
        {
            if (i < _vipData["vip"].Count)
            {
                arr_mes[i].text = _vipData["vip"][i].ToString();
                arr_mes[i].enabled = true;

            }
            else
            {
                arr_mes[i].enabled = false;
            }
        }
        // With more than seven lines, such as 9, the left block moves to x = -300; seven or fewer
        // keep it at x = 0.
        if (_vipData["vip"].Count <= 7)
        {
            LeftTrans.localPosition = new Vector3(0, 0);
        }
        else
        {
            LeftTrans.localPosition = new Vector3(-300, 0);
        }


        // The reward value is also the sprite asset name loaded below; 0 means no reward and hides
        // the reward block.
        id = (int)_vipData["reward"];
        if ((int)_vipData["reward"] == 0)
        {
            rewardObj.SetActive(false);
        }
        else
        {
            rewardObj.SetActive(true);
            UIResourceLoadMgr.LoadAsset_Sprite(_vipData["reward"].ToString(), null, rewardImg);
            // The claim button is only switched on for pages 5 and 6, once the player's level
            // reaches page+1 and the matching BinaryData flag is not 1. Otherwise the grey button
            // is shown.
            RewardGreyBtn.gameObject.SetActive(true);
            RewardBtn.gameObject.SetActive(false);
            if (Commons.by_S_VIPLv >= by_page)
            {
                if (Commons.by_S_VIPLv >= 6 && by_page == 5)
                {
                    if (GameMain.m_RoleData.BinaryData.vip6_gift == 1)
                    {
                        yield break;
                    }
                    else
                    {
                        RewardGreyBtn.gameObject.SetActive(false);
                        RewardBtn.gameObject.SetActive(true);
                    }
                }
                else if (Commons.by_S_VIPLv >= 7 && by_page == 6)
                {
                    if (GameMain.m_RoleData.BinaryData.vip7_gift == 1)
                    {
                        yield break;
                    }
                    else
                    {
                        RewardGreyBtn.gameObject.SetActive(false);
                        RewardBtn.gameObject.SetActive(true);
                    }
                }
            }
        }
        // All the work above runs when StartCoroutine first advances the coroutine, so the page is
        // filled before the caller repositions it.
        yield return null;
    }

    /// <summary>
    /// 禁用VIP礼包按钮（玩家购买后，重新打开面板调用，节省时间）
    /// </summary>
    public void SetGiftBtnGrey(byte vipPage)
    {
        if(by_page != vipPage)
        {
            return;
        }
        RewardGreyBtn.gameObject.SetActive(true);
        RewardBtn.gameObject.SetActive(false);
    }
}
