/*
 * Study message with type and num bytes, which Serialize hands to the archive in that order.
 */
using ProtocolBuffer;

namespace ProtoStudy

{  
	public class CTS_FilishStudy : IExtensible
	{
				public byte type;		public byte num;				
		public CTS_FilishStudy()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.type);			ar.DoSomething(ref this.num);			
		}
	}
}
