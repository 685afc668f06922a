/*
 * Fills a fixed set of reward slots from the item list of one mail and labels the claim button.
 * The label depends on whether that mail has any items. ClearItem hides every slot.
 */
using UnityEngine;
using System;

public class MailItems : MonoBehaviour
{
    public MailItem[] arr_MailItem;
    public MailGetItemBtn MailGetItemBtnScript;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetItem(byte id)
    {
        // A null or empty item list is treated as "no rewards": the button reads "知道了" and every
        // slot is hidden.
        if (MainBtnsCtr.Instance.MailBtnScript.List_Mails[id].itemlist == null
            || MainBtnsCtr.Instance.MailBtnScript.List_Mails[id].itemlist.Count == 0)
        {
            MailGetItemBtnScript.SetBtnContent("知道了");
            for (int i = 0; i < arr_MailItem.Length; i++)
            {
                arr_MailItem[i].gameObject.SetActive(false);
            }
            // The reward button is shown in both branches; only its label differs.
            MailPanel.Instance.MailsScript.RewardBtn.SetActive(true);
        }
        else
        {
            MailGetItemBtnScript.SetBtnContent("领取");
            MailPanel.Instance.MailsScript.RewardBtn.SetActive(true);
            // Each slot takes the item at the same index. With 3 items and 4 slots, slots 0 to 2
            // are filled and slot 3 is hidden. With 6 items and 4 slots, items 4 and 5 get no
            // slot.
            for (int i = 0; i < arr_MailItem.Length; i++)
            {
                if (i < MainBtnsCtr.Instance.MailBtnScript.List_Mails[id].itemlist.Count)
                {
                    arr_MailItem[i].SetItem(
                        MainBtnsCtr.Instance.MailBtnScript.List_Mails[id].itemlist[i].id,
                        MainBtnsCtr.Instance.MailBtnScript.List_Mails[id].itemlist[i].count);
                    arr_MailItem[i].gameObject.SetActive(true);
                }
                else
                {
                    arr_MailItem[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void ClearItem()
    {
        for (int i = 0; i < arr_MailItem.Length; i++)
        {
            if (arr_MailItem[i].gameObject.activeSelf)
            {
                arr_MailItem[i].gameObject.SetActive(false);
            }
        }
    }
}
