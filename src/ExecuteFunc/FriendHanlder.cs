/*
 * Handles friend-circle replies by updating the open post and the current girl's pylist; none of
 * the three methods reads its buffer.
 */
using UnityEngine;
using ProtocolBuffer;
using ProtoFriend;
using ExecuteFunc;

namespace ExecuteFunc
{
    /// <summary>
    /// 好友朋友圈功能事件功能处理
    /// </summary>
    public class FriendHanlder
    {
        public static void STC_Friend(byte[] buffer)
        {
            TimeCount.Instance.StartComputePY();
            // Day is 1-based, so Day 3 with selection 0 stores choose 1 in Girl_pylist[2].
            GameMain.m_GirlBinaryData.Girl_pylist[FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.Day - 1].choose = (byte)(FriendCircle.Instance.BySelectOrderId + 1);
        }

        public static void STC_FriendGood(byte[] buffer)
        {
            FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.FriendLveWordScript.PlayerGood();
            GameMain.m_GirlBinaryData.Girl_pylist[FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.Day - 1].good = 1;

            FriendCircle.Instance.bHasClickSend = false;
        }

        //服务器发送消息立刻查看好友圈
        public static void STC_FrRightNow(byte[] buffer)
        {
            // Charges one gem locally, then receives the pending posts at once.
            GameMain.m_RoleData.Gem--;
            TimeCount.Instance.RecvPYImmediately();
        }
    }
}
