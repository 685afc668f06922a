using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using ExecuteFunc;
public class Handler {
	
	public Handler() {
	
	}
	
	/// <summary>
	/// Each handler is keyed by a main and sub command pair. Reply codes here are even, next to the
	/// odd request codes. Registering the same pair twice depends on RegisterCmd's own behaviour.
	/// </summary>
	public static void RegisterCmdMain() {
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.LoginResponse, 2, 2);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_PlayerInfo, 2, 7);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_GirlInfo, 2, 5);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_GirlData, 2, 8);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_PlayerSetName, 2, 10);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_BackGirlInfo, 2, 12);

		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_ChangeDay, 3, 6);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_ServerTime, 3, 8);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGold, 3, 9);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGem, 3, 10);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateFeel, 3, 11);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateAttrValue, 3, 12);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateBag, 3, 13);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SaveNewbie, 3, 17);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SetHead, 3, 19);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_DownLoadPath, 3, 15);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_GiftCount, 3, 20);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SendBullet, 3, 22);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_BulletScreen, 3, 24);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateMoney, 3, 25);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGift, 3, 27);
		
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WeiHandler.STC_WeiLiao, 4, 2);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WeiHandler.STC_RightNow, 4, 4);
		
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_Friend, 5, 2);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_FriendGood, 5, 4);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_FrRightNow, 5, 6);
		
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_InviteGirl, 6, 2);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_GoStreet, 6, 4);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_Collect, 6, 7);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_Calendar, 6, 9);
		
		
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_OpenWork, 7, 2);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_StartWork, 7, 4);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_FilishWork, 7, 6);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_PayWork, 7, 8);
		
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_StartStudy, 8, 2);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_FilishStudy, 8, 4);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_GetStudy, 8, 6);
		
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_StartTask, 9, 2);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_FilishTask, 9, 4);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_GetTask, 9, 6);
		
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_Use, 10, 2);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_Sell, 10, 4);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_PutOn, 10, 6);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_GetOff, 10, 8);
		// Unlike the other bag replies, this one is a server push rather than an answer to a
		// request, so its handler does not clear bSendMsg.
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_NotifyFudai, 10, 100);
		// 商城购买
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_ShopBuy, 11, 2);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_VipGift, 11, 4);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_BuyState, 11, 7);
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_BuyGril, 11, 9);
        //签到相关
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.SignInHandler.STC_SignIn, 12, 2);
        // 邮件相关
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_GetMail, 13, 2);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_MailRead, 13, 4);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_GetMailItem, 13, 6);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_NewMail, 13, 7);
    }
}

namespace ExecuteFunc
{
    #region BAG


    class BagHandler
    {
        public BagHandler()
        {
            
        }

        public static void STC_Use(byte[] buffer)
        {
            // Clearing this flag first lets the bag UI send its next request. Each request/reply
            // handler clears it before using the reply.
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_Use stc = new ProtoBag.STC_Use();
            ProtocolBuffer.Serializer.Deserialize(stc, buffer);
            // stc.index is a position in Bag_List as echoed by the server. It must still match the
            // client's list order, because a removal below shifts every later entry down by one.
            GameMain.m_RoleData.BinaryData.Bag_List[stc.index].count--;

            BagMain.Instance.SelectItem.SetCount(GameMain.m_RoleData.BinaryData.Bag_List[stc.index].count);

            // Removing the entry at zero count shifts later items down, so the BagItem views are
            // renumbered to keep each view's index equal to its list position. For example,
            // removing index 2 from five items makes old items 3 and 4 become 2 and 3.
            if (GameMain.m_RoleData.BinaryData.Bag_List[stc.index].count == 0)
            {
                GameMain.m_RoleData.BinaryData.Bag_List.RemoveAt(stc.index);
                //reset index
                BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();
                // The loop counter is a byte, so the renumbering assumes fewer than 256 item
                // views. With more, i wraps to 0 and the loop never ends.
                for (byte i = 0; i < BagItems.Length; i++)
                {
                    BagItems[i].index = i;
                }
            }
        }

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
                GameMain.m_RoleData.BinaryData.Bag_List.RemoveAt(stc.index);
                //reset index
                GameMain.Instance.StartCoroutine(ReSet_BagItems());
            }

            // The sell sound plays whether or not the item was removed.
            MainAudioSources.Instance.PlayEffectSound2(eButtons.buy);
        }

        static System.Collections.IEnumerator ReSet_BagItems()
        {
            // This waits one frame before reading the grid's children, so the views reflect
            // whatever the grid holds by the next frame.
            yield return null;
            BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();
            for (byte i = 0; i < BagItems.Length; i++)
            {
                BagItems[i].index = i;
            }
        }

        public static void STC_PutOn(byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_PutOn stc = new ProtoBag.STC_PutOn();
            ProtocolBuffer.Serializer.Deserialize(stc, buffer);
            // An equip value of 1 marks an item as worn and 0 marks it as not worn. STC_GetOff
            // writes the 0.
            GameMain.m_RoleData.BinaryData.Bag_List[stc.index].equip = 1;
            // This reply updates the currently selected view, assuming it is the item at
            // stc.index.
            BagMain.Instance.SelectItem.Equip.SetActive(true);
            BagMain.Instance.SelectItem.ValueBack.SetActive(true);
            BagMain.Instance.ShowEquipInfo();
        }

        public static void STC_GetOff(byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_GetOff stc = new ProtoBag.STC_GetOff();
            ProtocolBuffer.Serializer.Deserialize(stc, buffer);
            GameMain.m_RoleData.BinaryData.Bag_List[stc.index].equip = 0;
            // Unlike STC_PutOn, this looks up the view by stc.index among the grid's children.
            // That relies on child order matching Bag_List order.
            BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();
            BagItems[stc.index].Equip.SetActive(false);
            BagItems[stc.index].ValueBack.SetActive(false);
            BagMain.Instance.ShowEquipInfo();
        }

        public static void STC_NotifyFudai(byte[] buffer) {
            ProtoBag.STC_NotifyFudai packet = new ProtoBag.STC_NotifyFudai();
            ProtocolBuffer.Serializer.Deserialize(packet, buffer);
            // If a level-up screen is showing, the reward page is deferred into
            // VipUpCanvas.mCallFun so it opens after that screen closes. This overwrites any
            // callback already stored there.
            if (VipUpCanvas.isLevelUp) {
                // The lambda captures packet, so the item id survives until the callback runs.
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
