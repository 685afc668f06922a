/*
 * Work reply carrying a single num byte, passed to the archive by reference.
 */
using ProtocolBuffer;
namespace ProtoWork

{  
	public class STC_PayWork : IExtensible
	{
				public byte num;						public STC_PayWork()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.num);			
		}
	}
}
