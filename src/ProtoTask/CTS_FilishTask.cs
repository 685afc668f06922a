/*
 * Task message with type and num bytes, which Serialize hands to the archive in that order.
 */
using ProtocolBuffer;
namespace ProtoTask

{  
	public class CTS_FilishTask : IExtensible
	{
				public byte type;		public byte num;				
		public CTS_FilishTask()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.type);			ar.DoSomething(ref this.num);			
		}
	}
}
