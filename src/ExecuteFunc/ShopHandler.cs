/*
 * Applies shop replies. Purchases queue items on the Commons reward display list. VIP gift replies
 * set a claimed flag and grey the gift button. Confirmed payments clear a Shop_List slot, consume
 * the commodity and report the order. A girl purchase unlocks the second girl.
 */
using UnityEngine;

namespace ExecuteFunc{
	class ShopHandler
	{

		public ShopHandler()
		{
		}
		/// <summary>
		/// 商城购买反馈
		/// </summary>
		public static void STC_ShopBuy(byte[] buffer)
        {
            ProtoShop.STC_ShopBuy mess = new ProtoShop.STC_ShopBuy();
            ProtocolBuffer.Serializer.Deserialize(mess, buffer);

            Commons.Instance.AddBuyShowList(mess.itemid, mess.count);
        }

		public static void STC_VipGift(byte[] buffer)
        {
            ProtoShop.STC_VipGift mess = new ProtoShop.STC_VipGift();
            ProtocolBuffer.Serializer.Deserialize(mess, buffer);

			// VIP 6 sets vip6_gift, and any other value sets vip7_gift. The button is greyed only
			// when the panel's byLevel equals vip minus one, for example 5 for VIP 6.
			if (mess.vip == 6)
			{
				GameMain.m_RoleData.BinaryData.vip6_gift = 1;
				if (VipPanel.Instance != null)
				{
					// For VIP 6 the wait flag is cleared whenever the panel exists; in the other
					// branch only when the level also matches.
					VipPanel.Instance.bIsWaitGift = false;

					if (VipPanel.Instance.byLevel == mess.vip - 1)
					{
						VipPanel.Instance.SetGiftBtnGrey(VipPanel.Instance.byLevel);
					}
				}
			}
			else
			{
				GameMain.m_RoleData.BinaryData.vip7_gift = 1;
				if (VipPanel.Instance != null && VipPanel.Instance.byLevel == mess.vip - 1)
				{
					VipPanel.Instance.bIsWaitGift = false;

					VipPanel.Instance.SetGiftBtnGrey(VipPanel.Instance.byLevel);
				}
			}
        }
		/// <summary>
		/// 购买状态
		/// </summary>
		public static void STC_BuyState(byte[] buffer)
		{
			ProtoShop.STC_BuyState mess = new ProtoShop.STC_BuyState();
			ProtocolBuffer.Serializer.Deserialize(mess, buffer);

			// Six product ids map to Shop_List indexes 0 to 5 in order. An unmatched id leaves
			// Shop_List untouched but is still consumed, reported and shown.
			if (mess.itemid == "com.caldalio.belle.1006")
			{
				GameMain.m_RoleData.Shop_List[0] = 0;
			}
			else if (mess.itemid == "com.caldalio.belle.1007")
			{
				GameMain.m_RoleData.Shop_List[1] = 0;
			}
			else if (mess.itemid == "com.caldalio.belle.1008")
			{
				GameMain.m_RoleData.Shop_List[2] = 0;
			}
			else if (mess.itemid == "com.caldalio.belle.1009")
			{
				GameMain.m_RoleData.Shop_List[3] = 0;
			}
			else if (mess.itemid == "com.caldalio.belle.1011")
			{
				GameMain.m_RoleData.Shop_List[4] = 0;
			}
            else if (mess.itemid == "com.caldalio.belle.1014")
			{
				GameMain.m_RoleData.Shop_List[5] = 0;
			}

			AndroidPay.Instance.UseCommodity(mess.itemid);

			TalkingDataCtr.Instance.OnChargeSuccess(mess.orderid);

            Commons.Instance.AddBuyShowList(mess.itemid);
		}

		public static void STC_BuyGril(byte[] buffer)
		{
			ProtoShop.STC_BuyGirl mess = new ProtoShop.STC_BuyGirl();
			ProtocolBuffer.Serializer.Deserialize(mess, buffer);

			// Only girlid 2 is handled. byWitchUnlock 1 plays the unlock on the memory panel, and
			// any other value uses the girl panel. The girl's Lock is set to 1 either way.
			if (mess.girlid == 2)
			{
				if (Commons.byWitchUnlock == 1)
					MemoryPanel.Instance.MemoryMainScript.arr_MMZS[1].StartUnLock();
				else
					GirlPanel.Instance.GirlSetGirlsScript.List_Girls[1].UnLockGirl();

				GameMain.m_GirlInfo[1].Lock = 1;
			}
		}
	}
}
