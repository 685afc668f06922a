/*
 * Reply carrying a single unsigned 32-bit timeStamp, the only value it serializes.
 */
using ProtocolBuffer;
namespace ProtoWei

{  
	public class STC_RightNow : IExtensible
	{
				public uint timeStamp;				
		public STC_RightNow()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.timeStamp);			
		}
	}
}
