/*
 * Work message carrying a single num byte, passed to the archive by reference.
 */
using ProtocolBuffer;
namespace ProtoWork

{  
	public class CTS_OpenWork : IExtensible
	{
				public byte num;						public CTS_OpenWork()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.num);			
		}
	}
}
