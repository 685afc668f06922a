/*
 * Handles the task replies for the current girl's TaskData in the order start, finish, collect.
 * starttime holds the server timestamp while running, 1 once finished, and 0 with worknum 0 after
 * collection. Subscribed players request an immediate finish as soon as a task starts. A start of
 * type 1 also raises one of eight stress-relief counters in the role data. Guide steps 10, 14 and
 * 17 advance the tutorial at the matching stage.
 */
using UnityEngine;

using ProtocolBuffer;
using ProtoTask;


namespace ExecuteFunc
{
	class TaskHandler
	{
		public TaskHandler()
		{
		}

		/// <summary>
		/// 开始任务
		/// </summary>
		/// <param name="buffer"></param>
		public static void STC_StartTask(byte[] buffer)
		{
			STC_StartTask mess = new STC_StartTask();
			Serializer.Deserialize(mess, buffer);

			GameMain.m_GirlBinaryData.TaskData.worknum = mess.num;
			GameMain.m_GirlBinaryData.TaskData.starttime = mess.timestamp;

            // Requests an immediate finish with type 2, which STC_FilishTask treats like type 0.
            if (UISubscriptionPage.IsSubscribe())
            {
                CTS_FilishTask ctsMessage = new CTS_FilishTask();
                ctsMessage.type = 2;
                ctsMessage.num = mess.num;
                ManagerScript.Instance.m_ClientNetwork.Send(ctsMessage, (byte)Network_Cmd.Task, (byte)Network_Task.CTS_FilishTask, false);
            }


            if(MissionPanel.Instance.gameObject.activeSelf)
            {
                // For type 0, the remaining count of mission num (one-based) is reduced before
                // every entry is redrawn.
                if (mess.type == 0)
                {
                    MissionPanel.Instance.MissionsScript.List_MI[mess.num - 1].ReduceNum();
                }


                for (int i = 0; i < MissionPanel.Instance.MissionsScript.List_MI.Count; i++)
                {
                    MissionPanel.Instance.MissionsScript.List_MI[i].WorkState();
                }
            }

			//新增舒缓压力任务
			if (mess.type == 1)
			{
				switch (mess.num)
				{
					case 1:
						GameMain.m_RoleData.BinaryData.ds_add += 1;
						break;
					case 2:
						GameMain.m_RoleData.BinaryData.zf_add += 1;
						break;
					case 3:
						GameMain.m_RoleData.BinaryData.wg_add += 1;
						break;
					case 4:
						GameMain.m_RoleData.BinaryData.hc_add += 1;
						break;
					case 5:
						GameMain.m_RoleData.BinaryData.hylg_add += 1;
						break;
					case 6:
						GameMain.m_RoleData.BinaryData.yy_add += 1;
						break;
					case 7:
						GameMain.m_RoleData.BinaryData.dl_add += 1;
						break;
					case 8:
						GameMain.m_RoleData.BinaryData.yh_add += 1;
						break;
				}
			}

            
            if (Commons.Instance.byGuideStep == 10)
			{
				Commons.Instance.GuideCanvasScript.NextStep();
			}
		}
		/// <summary>
		/// 完成任务
		/// </summary>
		/// <param name="buffer"></param>
		public static void STC_FilishTask(byte[] buffer)
		{
			STC_FilishTask mess = new STC_FilishTask();
			Serializer.Deserialize(mess, buffer);

			// Types 0 and 2 record the finish with starttime 1. Other types only notify the entry
			// through VedioDown, and only while the panel is active.
			if (mess.type == 0 || mess.type == 2)
			{
				GameMain.m_GirlBinaryData.TaskData.starttime = 1;

				if (MissionPanel.Instance.gameObject.activeSelf)
					MissionPanel.Instance.MissionsScript.List_MI[mess.num - 1].GetImmiditly(0);
			}
            else
            {
                if (MissionPanel.Instance.gameObject.activeSelf)
					MissionPanel.Instance.MissionsScript.List_MI[mess.num - 1].VedioDown();
            }

			if (Commons.Instance.byGuideStep == 14)
			{
				Commons.Instance.GuideCanvasScript.NextStep();
			}
		}
		/// <summary>
		/// 领取任务
		/// </summary>
		/// <param name="buffer"></param>
		public static void STC_GetTask(byte[] buffer)
		{
			STC_GetTask mess = new STC_GetTask();
			Serializer.Deserialize(mess, buffer);

			// Both fields go back to 0, the idle state a new start overwrites.
			GameMain.m_GirlBinaryData.TaskData.starttime = 0;

			GameMain.m_GirlBinaryData.TaskData.worknum = 0;

			if (MissionPanel.Instance.gameObject.activeSelf)
				MissionPanel.Instance.MissionsScript.List_MI[mess.num - 1].GetReward();

			if (Commons.Instance.byGuideStep == 17)
			{
				Commons.Instance.GuideCanvasScript.NextStep();
			}
		}
	}
}
