/*
 * Work reply carrying a single num byte, passed to the archive by reference.
 */
using ProtocolBuffer;
namespace ProtoWork

{  
	public class STC_OpenWork : IExtensible
	{
				public byte num;						public STC_OpenWork()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.num);			
		}
	}
}
