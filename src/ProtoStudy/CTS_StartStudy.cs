/*
 * Defines the start-study request, which sends a type byte followed by a num byte.
 */
using ProtocolBuffer;

namespace ProtoStudy
{
    public class CTS_StartStudy: IExtensible
    {
        public byte type;
		public byte num;

        public CTS_StartStudy()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<byte>(ref this.num);		// <-字段的名字
        }
    }

}
