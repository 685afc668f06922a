/*
 * Task start message with type and num bytes, passed to the archive type first.
 */
using ProtocolBuffer;
namespace ProtoTask

{  
	public class CTS_StartTask : IExtensible
	{
				public byte type;		public byte num;				
		public CTS_StartTask()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.type);			ar.DoSomething(ref this.num);			
		}
	}
}
