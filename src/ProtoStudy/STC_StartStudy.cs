/*
 * Study reply pairing a num byte with an unsigned 32-bit timeStamp, serialized with num first.
 */
using ProtocolBuffer;

namespace ProtoStudy

{  
	public class STC_StartStudy : IExtensible
	{
				public byte num;		public uint timeStamp;				
		public STC_StartStudy()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.num);			ar.DoSomething(ref this.timeStamp);			
		}
	}
}
