/*
 * Defines the heartbeat request, which has an empty body, and the login request. CTS_Login sends
 * mode, channel, channel_uid, uid, ticket, version and password in that order. Changing that order
 * or any field type changes the login layout.
 */
using ProtocolBuffer;

namespace ProtoLogin
{
    public class CTS_Heartbeat: IExtensible
    {

        public CTS_Heartbeat()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

	public class CTS_Login: IExtensible
    {
        public byte mode;
		public string channel;
		public string channel_uid;
		public uint uid;
		public uint ticket;
		public ushort version;
		public string password;

        public CTS_Login()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.mode);		// <-字段的名字
			ar.DoSomething<string>(ref this.channel);		// <-字段的名字
			ar.DoSomething<string>(ref this.channel_uid);		// <-字段的名字
			ar.DoSomething<uint>(ref this.uid);		// <-字段的名字
			ar.DoSomething<uint>(ref this.ticket);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.version);		// <-字段的名字
			ar.DoSomething<string>(ref this.password);		// <-字段的名字
		}
    }

}
