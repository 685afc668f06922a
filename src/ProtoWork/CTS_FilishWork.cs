/*
 * Work message with type and num bytes, which Serialize hands to the archive in that order.
 */
using ProtocolBuffer;
namespace ProtoWork

{  
	public class CTS_FilishWork : IExtensible
	{
				public byte type;		public byte num;				
		public CTS_FilishWork()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.type);			ar.DoSomething(ref this.num);			
		}
	}
}
