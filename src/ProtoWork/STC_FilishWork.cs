/*
 * Work reply with type and num bytes, given to the archive in that order by Serialize.
 */
using ProtocolBuffer;
namespace ProtoWork

{  
	public class STC_FilishWork : IExtensible
	{
				public byte type;		public byte num;				
		public STC_FilishWork()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.type);			ar.DoSomething(ref this.num);			
		}
	}
}
