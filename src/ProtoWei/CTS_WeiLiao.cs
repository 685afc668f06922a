/*
 * Message carrying one num byte, passed to the archive by reference.
 */
using ProtocolBuffer;
namespace ProtoWei

{  
	public class CTS_WeiLiao : IExtensible
	{
				public byte num;						public CTS_WeiLiao()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.num);			
		}
	}
}
