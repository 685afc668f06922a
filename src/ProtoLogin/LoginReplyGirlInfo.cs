/*
 * Holds the login reply, which returns uid, ticket, a type byte and an encrypt string in that
 * order. It also holds CTS_GirlInfo, a request whose Serialize writes nothing.
 */
using ProtocolBuffer;

namespace ProtoLogin
{
    public class STC_Login: IExtensible
    {
        public uint uid;
		public uint ticket;
		public byte type;
		public string encrypt;

        public STC_Login()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<uint>(ref this.uid);		// <-字段的名字
			ar.DoSomething<uint>(ref this.ticket);		// <-字段的名字
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<string>(ref this.encrypt);		// <-字段的名字
        }
    }

	public class CTS_GirlInfo: IExtensible
    {

        public CTS_GirlInfo()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

}
