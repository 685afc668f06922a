/*
 * Task reply with a num byte and a short feel value, serialized in that order.
 */
using ProtocolBuffer;
namespace ProtoTask

{  
	public class STC_GetTask : IExtensible
	{
				public byte num;		public short feel;				
		public STC_GetTask()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.num);			ar.DoSomething(ref this.feel);			
		}
	}
}
