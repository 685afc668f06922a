/*
 * Message with no fields; its Serialize passes nothing to the archive.
 */
using ProtocolBuffer;
namespace ProtoWei

{  
	public class CTS_RightNow : IExtensible
	{
						public CTS_RightNow()
		{
		}
		

		public void Serialize(IArchive ar)
		{
					}
	}
}
