/*
 * Study message carrying a single num byte, passed to the archive by reference.
 */
using ProtocolBuffer;

namespace ProtoStudy

{  
	public class CTS_GetStudy : IExtensible
	{
				public byte num;						public CTS_GetStudy()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.num);			
		}
	}
}
