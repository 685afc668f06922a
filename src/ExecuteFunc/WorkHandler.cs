/*
 * Drives the part-time job lifecycle. Opening a job adds a GZ_Data entry to Work_List. Starting
 * stores the server timestamp in that entry and raises Work_Count. Finishing sets starttime to 1,
 * and paying sets it back to 0. Work_List entries are found by worknum with a linear search, while
 * List_WMS is indexed by num minus one. Every handler clears WorkPanel.bIsWorkBtn once its reply
 * is applied, and subscribed players request an immediate finish as soon as a job starts.
 */
using UnityEngine;

using ProtocolBuffer;
using ProtoLogin;
using ProtoMain;
using ProtoWork;

using Utility;

namespace ExecuteFunc
{
    class WorkHandler
    {
        public WorkHandler()
        {
        }

       /// <summary>
       /// 开启打工
       /// </summary>
       /// <param name="buffer"></param>
		public static void STC_OpenWork(byte[] buffer)
        {

            STC_OpenWork mess = new STC_OpenWork();
            Serializer.Deserialize(mess, buffer);

            // A new entry starts at starttime 0, the same idle value STC_PayWork writes back.
            GZ_Data gz = new GZ_Data();

            gz.worknum = mess.num;
            
            gz.starttime = 0;
            GameMain.m_RoleData.BinaryData.Work_List.Add(gz);
            if(WorkPanel.Instance != null)
            {
                WorkPanel.Instance.WorkMissionsScript.List_WMS[mess.num - 1].OpenWork();
                WorkPanel.Instance.WorkMissionsScript.List_WMS[mess.num - 1].WorkState();
            }


            WorkPanel.Instance.bIsWorkBtn = false;
        }


		/// <summary>
        /// 工作开始
		/// </summary>
		/// <param name="buffer"></param>
		public static void STC_StartWork(byte[] buffer)
        {
            STC_StartWork mess = new STC_StartWork();
            Serializer.Deserialize(mess, buffer);

            // Only the first entry with a matching worknum gets the timestamp. If none matches,
            // nothing is stored, but the panel and Work_Count are still updated.
            for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
            {

                if (GameMain.m_RoleData.BinaryData.Work_List[i].worknum == mess.num)
                {

                    GameMain.m_RoleData.BinaryData.Work_List[i].starttime = mess.timeStamp;
                    break;
                }
            }

            WorkPanel.Instance.WorkMissionsScript.bHasWork = true;

            // Requests an immediate finish with type 2, which STC_FilishWork treats like type 0.
            if (UISubscriptionPage.IsSubscribe())
            {
                CTS_FilishWork ctsMessage = new CTS_FilishWork();
                ctsMessage.type = 2;
                ctsMessage.num = mess.num;

                ManagerScript.Instance.m_ClientNetwork.Send(ctsMessage, (byte)Network_Cmd.Work, (byte)Network_Work.CTS_FilishWork, false);
            }

            for (int i = 0; i < WorkPanel.Instance.WorkMissionsScript.List_WMS.Count; i++)
            {
                WorkPanel.Instance.WorkMissionsScript.List_WMS[i].WorkState();
            }

            // Work_Count rises once per start reply.
            GameMain.m_RoleData.BinaryData.Work_Count++;

            WorkPanel.Instance.SetWorkCount();

            WorkPanel.Instance.bIsWorkBtn = false;
        }
		/// <summary>
		/// 完成打工
		/// </summary>
		/// <param name="buffer"></param>
		public static void STC_FilishWork(byte[] buffer)
        {
			STC_FilishWork mess = new STC_FilishWork();
			Serializer.Deserialize(mess, buffer);

			// Types 0 and 2 mark the job finished and type 1 calls VedioDown. Any other type only
			// clears the button flag and checks the guide.
			if (mess.type == 0 || mess.type == 2)
			{
                for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
                {
                    if (GameMain.m_RoleData.BinaryData.Work_List[i].worknum == mess.num)
                    {
                        GameMain.m_RoleData.BinaryData.Work_List[i].starttime = 1;
                        break;
                    }
                }

                // num is one-based, so num 3 updates List_WMS[2].
                WorkPanel.Instance.WorkMissionsScript.List_WMS[mess.num - 1].GetImmiditly(0);
			}
			else if (mess.type == 1)
			{
				WorkPanel.Instance.WorkMissionsScript.List_WMS[mess.num - 1].VedioDown();
			}

            WorkPanel.Instance.bIsWorkBtn = false;

            if (Commons.Instance.byGuideStep == 68)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }

		/// <summary>
		/// 结算打工
		/// </summary>
		/// <param name="buffer"></param>
		public static void STC_PayWork(byte[] buffer)
        {
            STC_PayWork mess = new STC_PayWork();
            Serializer.Deserialize(mess, buffer);

            for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
            {
                if (GameMain.m_RoleData.BinaryData.Work_List[i].worknum == mess.num)
                {
                    GameMain.m_RoleData.BinaryData.Work_List[i].starttime = 0;
                    break;
                }
            }

            // bHasWork, set true at start, returns to false at payment.
            WorkPanel.Instance.WorkMissionsScript.bHasWork = false;
            if (WorkPanel.Instance.gameObject.activeSelf)
            {
                for (int i = 0; i < WorkPanel.Instance.WorkMissionsScript.List_WMS.Count; i++)
                {
                    WorkPanel.Instance.WorkMissionsScript.List_WMS[i].BtnNormal();
                }
            }

            if (Commons.Instance.byGuideStep == 70)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }

            // The paid job's entry is set to its normal state after every button has been reset.
            if (WorkPanel.Instance.gameObject.activeSelf)
                WorkPanel.Instance.WorkMissionsScript.List_WMS[mess.num - 1].NormalState();

            WorkPanel.Instance.bIsWorkBtn = false;
        }
    }
}
