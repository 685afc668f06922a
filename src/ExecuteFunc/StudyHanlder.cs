/*
 * Handles the three study replies, which arrive in the order start, finish, collect.
 * StudyData.starttime holds the server timestamp while a study runs, 1 once it has finished, and 0
 * after the reward is collected, when worknum is also cleared. Subscribed players finish at once:
 * the start handler sends CTS_FilishStudy with type 2, and that reply is handled like a normal
 * finish. Each step advances the tutorial at its own guide step.
 */
using UnityEngine;

using ProtocolBuffer;
using ProtoStudy;


namespace ExecuteFunc
{
    class StudyHanlder
    {
        public StudyHanlder()
        {
        }
        //开始学习
        public static void STC_StartStudy(byte[] buffer)
        {
            STC_StartStudy mess = new STC_StartStudy();
            Serializer.Deserialize(mess, buffer);

            GameMain.m_RoleData.BinaryData.StudyData.worknum = mess.num;
            GameMain.m_RoleData.BinaryData.StudyData.starttime = mess.timeStamp;   

            StudyPanel.Instance.StudyCountAdd();

            StudyPanel.Instance.bClickStudyBtn = false;
 

            // Requests an immediate finish with type 2, which STC_FilishStudy handles the same way
            // as type 0.
            if (UISubscriptionPage.IsSubscribe())
            {
                CTS_FilishStudy ctsMessage = new CTS_FilishStudy();
                ctsMessage.type = 2;
                ctsMessage.num = mess.num;
                ManagerScript.Instance.m_ClientNetwork.Send(ctsMessage, (byte)Network_Cmd.Study, (byte)Network_Study.CTS_FilishStudy, false);
            }

            // Mission entries are redrawn only while the study panel is active.
            if (StudyPanel.Instance.gameObject.activeSelf)
            {
                for (int i = 0; i < StudyPanel.Instance.StudyMissionsScript.List_SM.Count; i++)
                {
                    StudyPanel.Instance.StudyMissionsScript.List_SM[i].WorkState();
                }
            }




            if (Commons.Instance.byGuideStep == 92)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }

        }
        //完成学习
        public static void STC_FilishStudy(byte[] buffer)
        {
            STC_FilishStudy mess = new STC_FilishStudy();
            Serializer.Deserialize(mess, buffer);

            // num is a one-based index into List_SM, so num 1 means List_SM[0]. Types 0 and 2 mark
            // the study finished with starttime 1; other types call VedioDown instead.
            if (mess.type == 0 || mess.type == 2)
            {
                GameMain.m_RoleData.BinaryData.StudyData.starttime = 1;

                if (StudyPanel.Instance.gameObject.activeSelf)
                    StudyPanel.Instance.StudyMissionsScript.List_SM[mess.num - 1].GetImmiditly(0);
            }
            else
            {
                StudyPanel.Instance.StudyMissionsScript.List_SM[mess.num - 1].VedioDown();
            }

            if (Commons.Instance.byGuideStep == 95)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }

		//领取学习
		public static void STC_GetStudy(byte[] buffer)
		{
		    STC_GetStudy mess = new STC_GetStudy();
            Serializer.Deserialize(mess, buffer);

			GameMain.m_RoleData.BinaryData.StudyData.starttime = 0;

			GameMain.m_RoleData.BinaryData.StudyData.worknum = 0;

			if (StudyPanel.Instance.gameObject.activeSelf)
			{
				// The six reward values are passed unchanged to both the ability points display
				// and the mission entry.
				StudyPanel.Instance.StudyBilityPointsScript.GetValue(mess.num, mess.value, mess.type1, mess.value1, mess.type2, mess.value2);
				StudyPanel.Instance.StudyMissionsScript.List_SM[mess.num - 1].GetReward(mess.num, mess.value, mess.type1, mess.value1, mess.type2, mess.value2);
				StudyPanel.Instance.StudyMissionsScript.NormalBtn();
			}

			if (Commons.Instance.byGuideStep == 97)
			{
				Commons.Instance.GuideCanvasScript.NextStep();
			}
		}
    }
}
