/*
 * Applies mail replies to the mail button's list and, when it is open, to the mail panel. The
 * panel shows mails in the reverse of List_Mails order, so indexes are mirrored between the two.
 * STC_NewMail replaces the whole list from a signed HTTP fetch.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtocolBuffer;
using ProtoMail;
using ProtoMain;

namespace ExecuteFunc
{
    /// <summary>
    /// 邮件处理
    /// </summary>
    public class MailHanlder
    {
        //读取新邮件协议
        public static void STC_GetMail(byte[] buffer)
        {
            STC_GetMail res = new STC_GetMail();
            Serializer.Deserialize(res, buffer);
            if (MainBtnsCtr.Instance != null)
            {
            }
        }

        //标记已读
        public static void STC_MailRead(byte[] buffer)
        {
            STC_MailRead res = new STC_MailRead();
            Serializer.Deserialize(res, buffer);

            MainBtnsCtr.Instance.MailBtnScript.List_Mails[(int)res.index].read = 1;

            if (MailPanel.Instance != null)
            {
                // With 5 mails, index 0 marks List_Mails[0] as read and panel entry 4 as checked.
                MailPanel.Instance.MailsScript.List_Mail[MailPanel.Instance.MailsScript.List_Mail.Count - 1 - (int)res.index].CheckedMail();
            }
        }

        //领取邮件物品
        public static void STC_GetMailItem(byte[] buffer)
        {
            STC_GetMailItem res = new STC_GetMailItem();
            Serializer.Deserialize(res, buffer);

            if (MailPanel.Instance != null)
            {
                MailPanel.Instance.MailsScript.ResetId(res.index);
            }
        }

        //刷新邮件
        public static void STC_NewMail(byte[] buffer)
        {
            STC_NewMail res = new STC_NewMail();
            Serializer.Deserialize(res, buffer);

            
            // The callback turns the JSON data field back into text and maps it to
            // List<Mail_Data>. It returns if the main buttons are gone, and the mail count is
            // refreshed after the panel is reset.
            NetLinkerManager.Http_Get_Bytes_Sign("user/mails", delegate(LitJson.JsonData jd)
            {
                LitJson.JsonData data = jd["data"];
                if (MainBtnsCtr.Instance == null)
                {
                    return;
                }

                MainBtnsCtr.Instance.MailBtnScript.List_Mails.Clear();
                MainBtnsCtr.Instance.MailBtnScript.List_Mails = LitJson.JsonMapper.ToObject<List<Mail_Data>>(LitJson.JsonMapper.ToJson(data));

                if (MailPanel.Instance != null)
                {
                    MailPanel.Instance.MailsScript.ResetMails();
                }

                MainBtnsCtr.Instance.MailBtnScript.MailCount();
            }, null, 5);



        }
       
    }
}
