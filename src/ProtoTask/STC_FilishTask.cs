/*
 * Task reply with type and num bytes, given to the archive in that order by Serialize.
 */
using ProtocolBuffer;
namespace ProtoTask

{  
	public class STC_FilishTask : IExtensible
	{
				public byte type;		public byte num;				
		public STC_FilishTask()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.type);			ar.DoSomething(ref this.num);			
		}
	}
}
