/*
 * Defines message bodies for choosing a chat, matching a chat, collecting and the calendar, and
 * each one moves its fields through IArchive.DoSomething. The order of the DoSomething calls in
 * each Serialize is the byte layout. Reordering a call or changing a field type alters the format
 * the other side must read.
 */
using ProtocolBuffer;

namespace ProtoDate
{
    public class CTS_SelectChat: IExtensible
    {
        public byte type;
		public byte num;

        public CTS_SelectChat()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<byte>(ref this.num);		// <-字段的名字
        }
    }

	public class CTS_MatchChat: IExtensible
    {
        public byte type;

        public CTS_MatchChat()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
        }
    }

	public class CTS_Collect: IExtensible
    {
        public ushort girlid;
		public byte type;
		public ushort id;

        public CTS_Collect()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.girlid);		// <-字段的名字
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.id);		// <-字段的名字
        }
    }

	/// <summary>
	/// Starts with the same girlid, type and id fields as CTS_Collect and adds one extra byte, so
	/// the first three fields line up with the request layout.
	/// </summary>
	public class STC_Collect: IExtensible
    {
        public ushort girlid;
		public byte type;
		public ushort id;
		public byte value;

        public STC_Collect()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.girlid);		// <-字段的名字
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.id);		// <-字段的名字
			ar.DoSomething<byte>(ref this.value);		// <-字段的名字
        }
    }

	/// <summary>
	/// Serialize does nothing, so this message has an empty body.
	/// </summary>
	public class CTS_Calendar: IExtensible
    {

        public CTS_Calendar()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

	public class STC_Calendar: IExtensible
    {
        public byte placeid;
		public byte id;

        public STC_Calendar()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.placeid);		// <-字段的名字
			ar.DoSomething<byte>(ref this.id);		// <-字段的名字
        }
    }

}
