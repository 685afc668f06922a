/*
 * Task start reply with type and num bytes and an unsigned 32-bit timestamp, handed to the archive
 * in that order.
 */
using ProtocolBuffer;
namespace ProtoTask

{  
	public class STC_StartTask : IExtensible
	{
				public byte type;		public byte num;		public uint timestamp;				
		public STC_StartTask()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.type);			ar.DoSomething(ref this.num);			ar.DoSomething(ref this.timestamp);			
		}
	}
}
