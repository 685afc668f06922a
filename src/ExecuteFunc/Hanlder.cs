/*
 * Wires incoming server-to-client messages to static handler methods and holds the handlers for
 * bag responses. RegisterCmdMain passes each method to
 * ManagerScript.Instance.m_ClientNetwork.RegisterCmd along with two bytes: a command group from
 * Network_Cmd and a sub-command from that group's own enum. The network layer can then choose a
 * handler from those two bytes. Each BagHandler method takes the raw payload, deserializes it into
 * its ProtoBag message, edits the matching entry in GameMain.m_RoleData.BinaryData.Bag_List and
 * then refreshes BagMain's UI. Bag_List positions, the index field of each BagItem under
 * BagMain.Instance.Grid and the grid's child order are kept in step, so removing an entry is
 * followed by renumbering the items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using ExecuteFunc;
/// <summary>
/// Holds no state; its only work is the static registration in RegisterCmdMain.
/// </summary>
public class Handler {
	
	public Handler() {
	
	}
	
	/// <summary>
	/// Every line dereferences ManagerScript.Instance and its m_ClientNetwork, so both must exist
	/// before this runs. Each group byte is cast from Network_Cmd and each sub-command byte from
	/// the enum of the same group (Network_Cmd.Login with Network_Login, and so on).
	/// </summary>
	public static void RegisterCmdMain() {
		// Login group: six sub-commands, each bound to the LoginHandler method of the same name.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.LoginResponse, (byte)Network_Cmd.Login, (byte)Network_Login.STC_Login_Response);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_PlayerInfo, (byte)Network_Cmd.Login, (byte)Network_Login.STC_PlayerInfo);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_GirlInfo, (byte)Network_Cmd.Login, (byte)Network_Login.STC_GirlInfo);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_GirlData, (byte)Network_Cmd.Login, (byte)Network_Login.STC_GirlData);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_PlayerSetName, (byte)Network_Cmd.Login, (byte)Network_Login.STC_PlayerSetName);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_BackGirlInfo, (byte)Network_Cmd.Login, (byte)Network_Login.STC_BackGirlInfo);

		// Main group: fifteen sub-commands, each bound to the MainHandler method of the same name.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_ChangeDay, (byte)Network_Cmd.Main, (byte)Network_Main.STC_ChangeDay);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_ServerTime, (byte)Network_Cmd.Main, (byte)Network_Main.STC_ServerTime);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGold, (byte)Network_Cmd.Main, (byte)Network_Main.STC_UpdateGold);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGem, (byte)Network_Cmd.Main, (byte)Network_Main.STC_UpdateGem);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateFeel, (byte)Network_Cmd.Main, (byte)Network_Main.STC_UpdateFeel);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateAttrValue, (byte)Network_Cmd.Main, (byte)Network_Main.STC_UpdateAttrValue);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateBag, (byte)Network_Cmd.Main, (byte)Network_Main.STC_UpdateBag);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SaveNewbie, (byte)Network_Cmd.Main, (byte)Network_Main.STC_SaveNewbie);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SetHead, (byte)Network_Cmd.Main, (byte)Network_Main.STC_SetHead);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_DownLoadPath, (byte)Network_Cmd.Main, (byte)Network_Main.STC_DownLoadPath);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_GiftCount, (byte)Network_Cmd.Main, (byte)Network_Main.STC_GiftCount);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SendBullet, (byte)Network_Cmd.Main, (byte)Network_Main.STC_SendBullet);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_BulletScreen, (byte)Network_Cmd.Main, (byte)Network_Main.STC_BulletScreen);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateMoney, (byte)Network_Cmd.Main, (byte)Network_Main.STC_UpdateMoney);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGift, (byte)Network_Cmd.Main, (byte)Network_Main.STC_UpdateGift);
		
		// Wei group: two sub-commands handled by WeiHandler.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WeiHandler.STC_WeiLiao, (byte)Network_Cmd.Wei, (byte)Network_Wei.STC_WeiLiao);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WeiHandler.STC_RightNow, (byte)Network_Cmd.Wei, (byte)Network_Wei.STC_RightNow);
		
		// Friend group: three sub-commands handled by FriendHanlder.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_Friend, (byte)Network_Cmd.Friend, (byte)Network_Friend.STC_Friend);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_FriendGood, (byte)Network_Cmd.Friend, (byte)Network_Friend.STC_FriendGood);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_FrRightNow, (byte)Network_Cmd.Friend, (byte)Network_Friend.STC_FrRightNow);
		
		// Date group: four sub-commands handled by DateHandler.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_InviteGirl, (byte)Network_Cmd.Date, (byte)Network_Date.STC_InviteGirl);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_GoStreet, (byte)Network_Cmd.Date, (byte)Network_Date.STC_GoStreet);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_Collect, (byte)Network_Cmd.Date, (byte)Network_Date.STC_Collect);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_Calendar, (byte)Network_Cmd.Date, (byte)Network_Date.STC_Calendar);
		
		
		// Work group: four sub-commands handled by WorkHandler.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_OpenWork, (byte)Network_Cmd.Work, (byte)Network_Work.STC_OpenWork);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_StartWork, (byte)Network_Cmd.Work, (byte)Network_Work.STC_StartWork);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_FilishWork, (byte)Network_Cmd.Work, (byte)Network_Work.STC_FilishWork);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_PayWork, (byte)Network_Cmd.Work, (byte)Network_Work.STC_PayWork);
		
		// Study group: three sub-commands handled by StudyHanlder.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_StartStudy, (byte)Network_Cmd.Study, (byte)Network_Study.STC_StartStudy);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_FilishStudy, (byte)Network_Cmd.Study, (byte)Network_Study.STC_FilishStudy);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_GetStudy, (byte)Network_Cmd.Study, (byte)Network_Study.STC_GetStudy);
		
		// Task group: three sub-commands handled by TaskHandler.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_StartTask, (byte)Network_Cmd.Task, (byte)Network_Task.STC_StartTask);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_FilishTask, (byte)Network_Cmd.Task, (byte)Network_Task.STC_FilishTask);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_GetTask, (byte)Network_Cmd.Task, (byte)Network_Task.STC_GetTask);
		
		// Bag group: five sub-commands, all implemented by BagHandler below.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_Use, (byte)Network_Cmd.Bag, (byte)Network_Bag.STC_Use);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_Sell, (byte)Network_Cmd.Bag, (byte)Network_Bag.STC_Sell);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_PutOn, (byte)Network_Cmd.Bag, (byte)Network_Bag.STC_PutOn);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_GetOff, (byte)Network_Cmd.Bag, (byte)Network_Bag.STC_GetOff);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_NotifyFudai, (byte)Network_Cmd.Bag, (byte)Network_Bag.STC_NotifyFudai);
		// 商城购买
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_ShopBuy, (byte)Network_Cmd.Shop, (byte)Network_Shop.STC_ShopBuy);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_VipGift, (byte)Network_Cmd.Shop, (byte)Network_Shop.STC_VipGift);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_BuyState, (byte)Network_Cmd.Shop, (byte)Network_Shop.STC_BuyState);
		// The method name STC_BuyGril and the enum value STC_BuyGirl are spelled differently; only
		// the enum value decides which message this method receives.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_BuyGril, (byte)Network_Cmd.Shop, (byte)Network_Shop.STC_BuyGirl);
        //签到相关
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.SignInHandler.STC_SignIn, (byte)Network_Cmd.Signin, (byte)Network_Signin.STC_SignIn);
        // 邮件相关
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_GetMail, (byte)Network_Cmd.Mail, (byte)Network_Mail.STC_GetMail);
        // Mail group continues: read, item collection and new-mail notices, each on its own
        // sub-command.
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_MailRead, (byte)Network_Cmd.Mail, (byte)Network_Mail.STC_MailRead);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_GetMailItem, (byte)Network_Cmd.Mail, (byte)Network_Mail.STC_GetMailItem);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_NewMail, (byte)Network_Cmd.Mail, (byte)Network_Mail.STC_NewMail);
    }
}

namespace ExecuteFunc
{
    #region BAG


    /// <summary>
    /// Static handlers for the Bag command group. Nothing here uses instance state, and each method
    /// begins by clearing BagMain.Instance.bSendMsg before it deserializes anything.
    /// </summary>
    class BagHandler
    {
        public BagHandler()
        {
            
        }

        /// <summary>
        /// Consumes one unit of the entry at stc.index and shows the new count on the selected
        /// item. Example: an entry at index 2 with count 1 drops to 0 and is removed, the later
        /// entries shift down one place, and the grid items are renumbered 0, 1, 2 … in child
        /// order, all within this call.
        /// </summary>
        public static void STC_Use(byte[] buffer)
        {
            // Cleared first, so it is reset even if deserializing or a later step throws.
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_Use stc = new ProtoBag.STC_Use();
            ProtocolBuffer.Serializer.Deserialize(stc, buffer);
            // stc.index is a Bag_List position chosen by the server; it must be a valid position
            // or the list indexer throws.
            GameMain.m_RoleData.BinaryData.Bag_List[stc.index].count--;

            // The label is set from the list value just decremented, so the UI shows exactly what
            // the data holds; SelectItem is taken to be the item for that same entry.
            BagMain.Instance.SelectItem.SetCount(GameMain.m_RoleData.BinaryData.Bag_List[stc.index].count);

            if (GameMain.m_RoleData.BinaryData.Bag_List[stc.index].count == 0)
            {
                // RemoveAt shifts every later entry down one place, so the BagItem index fields
                // must be rewritten to keep pointing at the right entries.
                GameMain.m_RoleData.BinaryData.Bag_List.RemoveAt(stc.index);
                //reset index
                BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();
                for (byte i = 0; i < BagItems.Length; i++)
                {
                    BagItems[i].index = i;
                }
            }
        }

        /// <summary>
        /// Same count and removal logic as STC_Use. Here the renumbering is deferred to
        /// ReSet_BagItems, and a sound plays afterwards.
        /// </summary>
        public static void STC_Sell(byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_Sell stc = new ProtoBag.STC_Sell();
            ProtocolBuffer.Serializer.Deserialize(stc, buffer);
            GameMain.m_RoleData.BinaryData.Bag_List[stc.index].count--;

            BagMain.Instance.SelectItem.SetCount(GameMain.m_RoleData.BinaryData.Bag_List[stc.index].count);

            //移除对象
            if (GameMain.m_RoleData.BinaryData.Bag_List[stc.index].count == 0)
            {
                // After removal, the coroutine is started on GameMain.Instance, so the renumbering
                // happens on a later frame rather than during this call.
                GameMain.m_RoleData.BinaryData.Bag_List.RemoveAt(stc.index);
                //reset index
                GameMain.Instance.StartCoroutine(ReSet_BagItems());
            }

            // Plays on every sell response, whether or not the stack emptied.
            MainAudioSources.Instance.PlayEffectSound2(eButtons.buy);
        }

        /// <summary>
        /// Waits one frame with yield return null, then gives each BagItem under the grid its
        /// position in child order as its index. It must be run through StartCoroutine on an active
        /// MonoBehaviour, as STC_Sell does with GameMain.Instance.
        /// </summary>
        static System.Collections.IEnumerator ReSet_BagItems()
        {
            yield return null;
            BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();
            for (byte i = 0; i < BagItems.Length; i++)
            {
                BagItems[i].index = i;
            }
        }

        /// <summary>
        /// Sets equip to 1 on entry stc.index and turns on the Equip and ValueBack objects of
        /// SelectItem, so the selected item must be the one that was put on. ShowEquipInfo runs
        /// last, after both the data and the markers have changed.
        /// </summary>
        public static void STC_PutOn(byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_PutOn stc = new ProtoBag.STC_PutOn();
            ProtocolBuffer.Serializer.Deserialize(stc, buffer);
            GameMain.m_RoleData.BinaryData.Bag_List[stc.index].equip = 1;
            BagMain.Instance.SelectItem.Equip.SetActive(true);
            BagMain.Instance.SelectItem.ValueBack.SetActive(true);
            BagMain.Instance.ShowEquipInfo();
        }

        /// <summary>
        /// Sets equip to 0 and hides the markers on the grid child at stc.index rather than on
        /// SelectItem. This relies on the grid's child order matching Bag_List positions.
        /// </summary>
        public static void STC_GetOff(byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_GetOff stc = new ProtoBag.STC_GetOff();
            ProtocolBuffer.Serializer.Deserialize(stc, buffer);
            GameMain.m_RoleData.BinaryData.Bag_List[stc.index].equip = 0;
            // Fetched again on each call, so the array reflects the grid as it is now.
            BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();
            BagItems[stc.index].Equip.SetActive(false);
            BagItems[stc.index].ValueBack.SetActive(false);
            BagMain.Instance.ShowEquipInfo();
        }

        /// <summary>
        /// Opens UIActivityGetFelicityPage for packet.itemid. While VipUpCanvas.isLevelUp is true,
        /// the page is not shown here; the call is stored in VipUpCanvas.mCallFun instead.
        /// </summary>
        public static void STC_NotifyFudai(byte[] buffer) {
            ProtoBag.STC_NotifyFudai packet = new ProtoBag.STC_NotifyFudai();
            ProtocolBuffer.Serializer.Deserialize(packet, buffer);
            if (VipUpCanvas.isLevelUp) {
                // Plain assignment replaces any callback already stored. The lambda captures
                // packet, so itemid is read only when the callback finally runs.
                VipUpCanvas.mCallFun = () => {
                    PribeZa.UI.TTUIPage.ShowPage<UIActivityGetFelicityPage>(packet.itemid);
                };
            } else {
                PribeZa.UI.TTUIPage.ShowPage<UIActivityGetFelicityPage>(packet.itemid);
            }
        }
    }
    #endregion
}
