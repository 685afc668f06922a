/*
 * Reply with no fields; its Serialize passes nothing to the archive.
 */
using ProtocolBuffer;
namespace ProtoWei

{  
	public class STC_WeiLiao : IExtensible
	{
						public STC_WeiLiao()
		{
		}
		

		public void Serialize(IArchive ar)
		{
					}
	}
}
