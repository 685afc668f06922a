/*
 * Holds the friend request and reply messages. CTS_Friend and CTS_FriendGood send a ushort day and
 * an int girlid, and CTS_Friend also sends a num byte. The three replies and CTS_FrRightNow
 * serialize nothing, so their bodies are empty.
 */
using ProtocolBuffer;

namespace ProtoFriend
{
    public class CTS_Friend: IExtensible
    {
        public ushort day;
		/// <summary>
		/// girlid is an int here rather than the ushort used by other messages, so both ends must
		/// agree on this width.
		/// </summary>
		public int girlid;
		public byte num;

        public CTS_Friend()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.day);		// <-字段的名字
			ar.DoSomething<int>(ref this.girlid);		// <-字段的名字
			ar.DoSomething<byte>(ref this.num);		// <-字段的名字
        }
    }

	public class STC_Friend: IExtensible
    {

        public STC_Friend()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

	public class CTS_FriendGood: IExtensible
    {
        public ushort day;
		public int girlid;

        public CTS_FriendGood()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.day);		// <-字段的名字
			ar.DoSomething<int>(ref this.girlid);		// <-字段的名字
        }
    }

	public class STC_FriendGood: IExtensible
    {

        public STC_FriendGood()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

	public class CTS_FrRightNow: IExtensible
    {

        public CTS_FrRightNow()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

	public class STC_FrRightNow: IExtensible
    {

        public STC_FrRightNow()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

}
