/*
 * Task message carrying a single num byte, passed to the archive by reference.
 */
using ProtocolBuffer;
namespace ProtoTask

{  
	public class CTS_GetTask : IExtensible
	{
				public byte num;						public CTS_GetTask()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.num);			
		}
	}
}
