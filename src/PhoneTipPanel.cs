/*
 * Shows why a date place is locked. Each setter writes a day, VIP-level or stat message into the
 * text and makes the panel visible, and NotShowTip hides it again. SetDVSContent puts a threshold
 * line first and a stat line on the next line.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PhoneTipPanel : MonoBehaviour
{
    public Text ContentTxt;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void SetDayContent(byte day)
    {
        this.ContentTxt.text = "达到夏美第" + day + "天就可以解锁新的约会地点。";
        this.ShowTip();
    }

    public void SetVipContent(byte vip)
    {
        this.ContentTxt.text = "会员等级达到" + vip + "级就可以解锁新的约会地点。";
        this.ShowTip();
    }

    public void SetStudyContent(byte type, string value)
    {
        // Types 1 to 4 map to the four stats in the same order PhonePlace.ComLock uses. Other
        // values leave the previous text but still show the panel.
        switch (type)
        {
            case 1:
                this.ContentTxt.text = "抱歉，文化值需要达到" + value + "才能开启。";
                break;
            case 2:
                this.ContentTxt.text = "抱歉，艺术值需要达到" + value + "才能开启。";
                break;
            case 3:
                this.ContentTxt.text = "抱歉，体能值需要达到" + value + "才能开启。";
                break;
            case 4:
                this.ContentTxt.text = "抱歉，容姿值需要达到" + value + "才能开启。";
                break;
        }
        this.ShowTip();
    }

    public void SetDVSContent(byte witch, byte day, byte type, string value)
    {
        // witch 4 is the VIP-locked type, matching PhonePlace's by_type. Any other value uses the
        // day wording.
        if (witch == 4)
        {
            this.ContentTxt.text = "会员等级达到" + day + "级就可以解锁新的约会地点。";
        }
        else
        {
            this.ContentTxt.text = "达到夏美第" + day + "天就可以解锁新的约会地点。";
        }
        // Codes 11 to 14 append the matching stat line after a newline. Other codes leave only the
        // threshold line.
        switch (type)
        {
            case 11:
                {
                    Text contentTxt = this.ContentTxt;
                    contentTxt.text = contentTxt.text + Environment.NewLine + "抱歉，文化值需要达到" + value + "才能开启。";
                    break;
                }
            case 12:
                {
                    Text contentTxt = this.ContentTxt;
                    contentTxt.text = contentTxt.text + Environment.NewLine + "抱歉，艺术值需要达到" + value + "才能开启。";
                    break;
                }
            case 13:
                {
                    Text contentTxt = this.ContentTxt;
                    contentTxt.text = contentTxt.text + Environment.NewLine + "抱歉，体能值需要达到" + value + "才能开启。";
                    break;
                }
            case 14:
                {
                    Text contentTxt = this.ContentTxt;
                    contentTxt.text = contentTxt.text + Environment.NewLine + "抱歉，容姿值需要达到" + value + "才能开启。";
                    break;
                }
        }
        this.ShowTip();
    }

    public void ShowTip()
    {
        // Activation changes only when needed, so repeated calls leave the state as it is.
        if (!base.gameObject.activeSelf)
        {
            base.gameObject.SetActive(true);
        }
    }

    public void NotShowTip()
    {
        if (base.gameObject.activeSelf)
        {
            base.gameObject.SetActive(false);
        }
    }
}
