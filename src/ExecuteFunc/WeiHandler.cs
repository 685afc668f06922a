/*
 * Handles two chat replies. A sent message starts the wait timer, records new chat data, shows the
 * sending state and advances guide step 29. An immediate-delivery reply spends one gem, receives
 * the pending reply and hides the night object.
 */
using UnityEngine;

using ProtocolBuffer;
using ProtoWei;


namespace ExecuteFunc
{
    public class WeiHandler
    {

        public WeiHandler()
        {
           
        }

        public static void STC_WeiLiao(byte[] buffer)
        {
			// The buffer is not read; the reply alone drives the timer and sending state.
			MicroChatTwoPanel.Instance.MesFrameScript.StartWaitTime();

            TimeCount.Instance.AddNewWXdata();

            MicroChatTwoPanel.Instance.MesFrameScript.MesSending();

			if (Commons.Instance.byGuideStep == 29)
			{
				Commons.Instance.GuideCanvasScript.NextStep();
			}
        }
        
        //立即送达回复
        public static void STC_RightNow(byte[] buffer)
        {
            ProtoWei.STC_RightNow mess = new ProtoWei.STC_RightNow();
            Serializer.Deserialize(mess, buffer);

            // The gem count is lowered locally by one; no field of the message is read.
            GameMain.m_RoleData.Gem--;

			TimeCount.Instance.RecvImmediately();

			MicroChatTwoPanel.Instance.bootNightObj.SetActive(false);
        }
    }
}
