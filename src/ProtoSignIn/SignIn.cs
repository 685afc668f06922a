/*
 * Defines the sign-in request, which is one type byte, and its reply, which returns a uint id and
 * then a ushort count.
 */
using ProtocolBuffer;

namespace ProtoSignIn
{
    public class CTS_SignIn: IExtensible
    {
        public byte type;

        public CTS_SignIn()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
        }
    }

	public class STC_SignIn: IExtensible
    {
        public uint id;
		public ushort count;

        public STC_SignIn()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<uint>(ref this.id);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.count);		// <-字段的名字
        }
    }

}
