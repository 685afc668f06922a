/*
 * Holds the girl-list reply and the player-info request. STC_GirlInfo sends its counted GirlInfo
 * list before the UserNameBool and Newbie bytes, even though the fields are declared in the
 * opposite order, so the ushort count and the entries come first on the wire.
 */
using ProtocolBuffer;
using System.Collections.Generic;

namespace ProtoLogin
{
    public class STC_GirlInfo: IExtensible
    {
        public sbyte UserNameBool;
		public byte Newbie;

public List<GirlInfo> GirlInfo_List = new List<GirlInfo>();
        public STC_GirlInfo()
        {
        }

        public void Serialize(IArchive ar)
        {
		ushort num0 = 0;
			ar.DoSomething<ushort>(ref num0);
			for (int i = 0, count = (int)(num0); i < count; ++i)
			{
				GirlInfo data = new GirlInfo();
				ar.DoSomething(data);
				this.GirlInfo_List.Add(data);
			}
			ar.DoSomething<sbyte>(ref this.UserNameBool);		// <-字段的名字
			ar.DoSomething<byte>(ref this.Newbie);		// <-字段的名字
        }
    }

	public class CTS_PlayerInfo: IExtensible
    {
        public ushort girlid;

        public CTS_PlayerInfo()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.girlid);		// <-字段的名字
        }
    }

}
