/*
 * Applies server messages from the main protocol group to client state. Each static handler
 * creates the matching message object and fills it from the received bytes with
 * Serializer.Deserialize. It then writes the values into the shared static stores on GameMain and
 * Commons, and refreshes whichever panels or buttons currently exist. The handlers keep no state
 * of their own: the current girl is always reached through Commons.Instance.byGirlOrder, the
 * GameMain girl tables and the role data. Several handlers also advance the tutorial or dispatch
 * EventID.RoleInfoChange so listeners can redraw from the values already stored.
 */
using System;
using System.Data;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Sprites;
using DG.Tweening;

using ProtocolBuffer;
using ProtoLogin;
using ProtoMain;

using Utility;

namespace ExecuteFunc
{
    class MainHandler
    {

        public MainHandler()
        {
        }

        /// <summary>
        /// 更换天数
        /// </summary>
        /// <param name="buffer"></param>
        public static void STC_ChangeDay(byte[] buffer)
        {
            STC_ChangeDay mess = new STC_ChangeDay();
            Serializer.Deserialize(mess, buffer);

            // Day is raised first, so the analytics call and the game-over comparison below both
            // see the new day.
            GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day++;

			// The guide mask is shown only while the guide step is still below 210.
			if (Commons.Instance.byGuideStep < 210)
				Commons.Instance.GuideCanvasScript.BackMaskImg.gameObject.SetActive(true);

			TalkingDataCtr.Instance.DayBegin(Commons.Instance.byGirlOrder, GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day.ToString());

			// GameOver is set only when the new day exactly equals Commons.ByNowGirlDay.
			if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == Commons.ByNowGirlDay)
				GameMain.Instance.GameOver = true;   //GameOver为1

			GameMain.Instance.Prestrain();

			// Affection is reset in both the live copy and the saved binary data. Progress
			// restarts at 1, and the new day's path comes from the message.
			GameMain.Girl_Feeling = 0;
			GameMain.m_GirlBinaryData.Girl_Feeling = 0;
			GameMain.m_GirlBinaryData.Girl_Progress = 1;
			GameMain.m_GirlBinaryData.Girl_Path = mess.path;
			GameMain.UpDataCurGilrFeeling(0);

			GameMain.m_GirlBinaryData.PassTime.Add(mess.passtime);

			PY_Data py_Data = new PY_Data();
            py_Data = new PY_Data();
            py_Data.choose = 0;
            // The new entry's day is one past the last entry's, so Girl_pylist must hold at least
            // one entry before this runs. For example, a last day of 3 gives a new entry with day
            // 4, choose 0 and good 0.
            py_Data.day = (ushort)(GameMain.m_GirlBinaryData.Girl_pylist[GameMain.m_GirlBinaryData.Girl_pylist.Count - 1].day + 1);
			py_Data.good = 0;
			py_Data.path = mess.path;

			GameMain.m_GirlBinaryData.Girl_pylist.Add(py_Data);
			GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Activity = 0;

			SpEventButton.Instance.CatchDay();

			if (Commons.Instance != null)
				Commons.Instance.LoadTheJson();
			// The main canvas stays enabled, so the new day's affection limit is read here (ChangeDay.OnEnable).
			MainBtnsCtr.Instance.GetComponent<ChangeDay>().LoadTheJson();
		}

		public static void STC_ServerTime(byte[] buffer)
		{
			STC_ServerTime mess = new STC_ServerTime();
			Serializer.Deserialize(mess, buffer);

			// Stores the offset between server and local clocks, not the server time itself. A
			// server stamp of 1000 against a local stamp of 990 stores 10, so the local stamp plus
			// this value gives back the server stamp.
			RoleData_Ex.ServerTimeStamp = mess.ServerTimeStamp - (int)ComputeTime.GetTimeStamp();
		}

		/// <summary>
		/// 更新金币值
		/// </summary>
		/// <param name="buffer"></param>
		public static void STC_UpdateGold(byte[] buffer)
		{
			STC_UpdateGold mess = new STC_UpdateGold();
			Serializer.Deserialize(mess, buffer);

			// The value is stored before the gold event and the RoleInfoChange dispatch, so both
			// read the new amount.
			GameMain.m_RoleData.Gold = (uint)mess.Gold;

			GameMain.m_RoleData.Gold_Event_Fun();

			EventManager.Instance.DispatchEvent(EventID.RoleInfoChange);
		}
		/// <summary>
		/// 更新砖石值
		/// </summary>
		/// <param name="buffer"></param>
		public static void STC_UpdateGem(byte[] buffer)
		{
			STC_UpdateGem mess = new STC_UpdateGem();
			Serializer.Deserialize(mess, buffer);

			// Same order as the gold update: store first, then the gem event, then the role-info
			// dispatch.
			GameMain.m_RoleData.Gem = (uint)mess.Gem;

			GameMain.m_RoleData.Gem_Event_Fun();

			EventManager.Instance.DispatchEvent(EventID.RoleInfoChange);
		}
		/// <summary>
		/// 更新游戏好感度
		/// </summary>
		/// <param name="buffer"></param>
		public static void STC_UpdateFeel(byte[] buffer)
		{
			STC_UpdateFeel mess = new STC_UpdateFeel();
			Serializer.Deserialize(mess, buffer);

			// The floating score is shown only when the street dialog page is not open.
			if (!PribeZa.UI.TTUIPage.CheckIsShowing<UIStreetDialogPage>())
				Commons.Instance.CreateScore(mess.Feel);

			// Only the last three digits are used, as a one-based girl number. Girlid 1002 gives 2
			// and updates m_GirlInfo[1]. The live affection changes only when the full id matches
			// the current girl's GirlId.
			int girlid = mess.Girlid % 1000;

			GameMain.m_GirlInfo[girlid-1].Girl_Feeling = mess.Feel;

			if (GameMain.m_GirlBinaryData.GirlId == mess.Girlid)
			{
				GameMain.Girl_Feeling = mess.Feel;
			}

			// FindObjectOfType searches the scene, so the UI is refreshed only if a GirlInfo
			// component exists.
			GirlInfo GirlInfoScript = UnityEngine.Object.FindObjectOfType<GirlInfo>();
			if (GirlInfoScript != null)
				GirlInfoScript.UpDataUI();
		}
        /// <summary>
        /// 更新属性值
        /// </summary>
		public static void STC_UpdateAttrValue(byte[] buffer)
        {
            STC_UpdateAttrValue mess = new STC_UpdateAttrValue();
            Serializer.Deserialize(mess, buffer);

            // Types 1 to 4 each select one attribute field; any other type leaves the data
            // unchanged.
            if (mess.type == 1)
            {
                GameMain.m_RoleData.BinaryData.wh_value = mess.value;
            }
            else if (mess.type == 2)
            {
                GameMain.m_RoleData.BinaryData.ys_value = mess.value;
            }
            else if (mess.type == 3)
            {
                GameMain.m_RoleData.BinaryData.tn_value = mess.value;
            }
            else if (mess.type == 4)
            {
                GameMain.m_RoleData.BinaryData.rz_value = mess.value;
            }
        }
        /// <summary>
        /// 更新背包最新数据
        /// </summary>
		public static void STC_UpdateBag(byte[] buffer)
        {
            STC_UpdateBag mess = new STC_UpdateBag();
            Serializer.Deserialize(mess, buffer);

            // Clear empties the old list object before its reference is replaced by the message's
            // list, so anything still holding the old list sees it empty.
            GameMain.m_RoleData.BinaryData.Bag_List.Clear();

            GameMain.m_RoleData.BinaryData.Bag_List = mess.Bag_List;

            // When the main buttons do not exist, the static flag records the tip for later
            // instead.
            if(MainBtnsCtr.Instance != null)
                MainBtnsCtr.Instance.BagBtnScript.ShowTip();
            else
                BagButton.bBagTip = true;
        }

		public static void STC_SaveNewbie(byte[] buffer)
        {
            STC_SaveNewbie mess = new STC_SaveNewbie();
            Serializer.Deserialize(mess, buffer);

            // The guide advances only when the value is 66; any other value does nothing.
            if (mess.value == 66)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }

        public static void STC_SetHead(byte[] buffer)
        {
            STC_SetHead mess = new STC_SetHead();
            Serializer.Deserialize(mess, buffer);

			// Type 0 changes the player's own head. Any other type is a one-based girl number, so
			// type 2 writes m_GirlInfo[1].Head.
			if (mess.type == 0)
			{
				GameMain.m_RoleData.BinaryData.Head = mess.id;

				EventManager.Instance.DispatchEvent(EventID.RoleInfoChange);

				if (SettingPanel.Instance != null)
				{
					SettingPanel.Instance.SettingSelectHeadScript.SetHead();

					if (SettingPanel.Instance.SettingHeadsScript.LastSH != null)
						SettingPanel.Instance.SettingHeadsScript.LastSH.DisSelect();

					SettingPanel.Instance.SettingHeadsScript.NowSH.Select();

					// The pending-send flag is cleared only after the reply has been applied to
					// the panel.
					SettingPanel.Instance.bIsSendHead = false;
				}
			}
			else
			{
				GameMain.m_GirlInfo[mess.type - 1].Head = mess.id;

				if (MemoryPanel.Instance != null && MemoryPanel.Instance.MemoryZiPaisScript.SelectMemroyZiPaiScript != null)
				{
					if (MemoryPanel.Instance.MemoryZiPaisScript.LastMemoryZiPaiScript != null)
						MemoryPanel.Instance.MemoryZiPaisScript.LastMemoryZiPaiScript.DisSelect();

					MemoryPanel.Instance.MemoryZiPaisScript.SelectMemroyZiPaiScript.Select();
				}

				// The head-change flag is raised only when the changed girl is the current one.
				if (mess.type - 1 == Commons.Instance.byGirlOrder)
				{
					Commons.Instance.bGirlHeadChange = true;
				}

				// This runs outside the null check above, so it checks the memory panel itself.
				if (MemoryPanel.Instance != null)
					MemoryPanel.Instance.MemoryZiPaisScript.bIsUpdateHead = false;
			}
		}
		/// <summary>
		/// 下载路径协议
		/// </summary>
		public static void STC_DownLoadPath(byte[] buffer)
		{
			STC_DownLoadPath mess = new STC_DownLoadPath();
			Serializer.Deserialize(mess, buffer);

			// Type 3 downloads a video with the last argument false, type 1 a video with true, and
			// type 2 a picture with true. Any other type downloads nothing.
			if (mess.type == 3)
			{
				MonoSingletion<DownLoadManager>.Instance.DownLoad(mess.name, mess.path, DownLoadTypeEm.Video, false);
			}
			else if (mess.type == 1)
			{
				MonoSingletion<DownLoadManager>.Instance.DownLoad(mess.name, mess.path, DownLoadTypeEm.Video, true);
			}
			else if (mess.type == 2)
			{
				MonoSingletion<DownLoadManager>.Instance.DownLoad(mess.name, mess.path, DownLoadTypeEm.Picture, true);
			}

		}
		/// <summary>
		/// 背包道具的数量
		/// </summary>
		public static void STC_GiftCount(byte[] buffer)
		{
			STC_GiftCount mess = new STC_GiftCount();
			Serializer.Deserialize(mess, buffer);

			GameMain.m_RoleData.BinaryData.gift_count = mess.gift_count;
		}
		/// <summary>
		/// 弹幕协议
		/// </summary>
		public static void STC_SendBullet(byte[] buffer)
		{
            // The buffer is not read; the reply only triggers creation of the sent message and
            // sets the wait flag.
            WordCanvas.Instance.NewCreateSendMes();

			WordCanvas.Instance.bWaitRecan = true;
		}
		/// <summary>
		/// 弹幕协议
		/// </summary>
		/// <param name="buffer"></param>
		public static void STC_BulletScreen(byte[] buffer)
		{
			STC_BulletScreen mess = new STC_BulletScreen();
			Serializer.Deserialize(mess, buffer);

			// video_time_before is narrowed to short before it is handed to the canvas.
			WordCanvas.Instance.LoadMessage(mess.bullet_list, (short)mess.video_time_before);
		}

		public static void STC_UpdateMoney(byte[] buffer)
		{
			STC_UpdateMoney mess = new STC_UpdateMoney();
			Serializer.Deserialize(mess, buffer);

			GameMain.m_RoleData.BinaryData.Money = mess.money;

			// Money is stored before the VIP upgrade effect is created.
			Commons.Instance.CreateVipUp();
		}

		/// <summary>
		/// 升级礼包，更改标识符
		/// </summary>
		public static void STC_UpdateGift(byte[] buffer)
		{
			STC_UpdateGift mess = new STC_UpdateGift();
			Serializer.Deserialize(mess, buffer);

			// The panel is closed and the stored preference reset before the panel's item and
			// count arrays are shown as rewards.
			MainBtnsCtr.Instance.UpGiftBtnScript.ClosePanel();
		
			PlayerPrefs.SetInt("Update", 0);

			Commons.Instance.ArrayShowList(MainBtnsCtr.Instance.UPGiftPanelScript.ARR_ItemsId, MainBtnsCtr.Instance.UPGiftPanelScript.ARR_Counts);
		}
	}
}
