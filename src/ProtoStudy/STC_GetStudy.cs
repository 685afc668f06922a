/*
 * Study reply holding a num byte, a short value, and then two byte-type and short-value pairs.
 * Serialize passes all six fields in declaration order.
 */
using ProtocolBuffer;

namespace ProtoStudy

{  
	public class STC_GetStudy : IExtensible
	{
				public byte num;		public short value;		public byte type1;		public short value1;		public byte type2;		public short value2;				
		public STC_GetStudy()
		{
		}
		

		public void Serialize(IArchive ar)
		{
			ar.DoSomething(ref this.num);			ar.DoSomething(ref this.value);			ar.DoSomething(ref this.type1);			ar.DoSomething(ref this.value1);			ar.DoSomething(ref this.type2);			ar.DoSomething(ref this.value2);			
		}
	}
}
