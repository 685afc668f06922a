/*
 * Study reply with type and num bytes, given to the archive in that order by Serialize.
 */
using ProtocolBuffer;

namespace ProtoStudy

{  
	public class STC_FilishStudy : IExtensible
	{
				public byte type;		public byte num;				
		public STC_FilishStudy()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.type);			ar.DoSomething(ref this.num);			
		}
	}
}
