/*
 * Work start reply pairing a num byte with an unsigned 32-bit timeStamp, serialized with num
 * first.
 */
using ProtocolBuffer;
namespace ProtoWork

{  
	public class STC_StartWork : IExtensible
	{
				public byte num;		public uint timeStamp;				
		public STC_StartWork()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.num);			ar.DoSomething(ref this.timeStamp);			
		}
	}
}
