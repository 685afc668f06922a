/*
 * Defines server updates for gold, gem, a girl's feeling value, one attribute value and the whole
 * bag. It also defines request and reply pairs for saving the newbie byte, fetching a download
 * path and setting the head, plus a gift-count message. Each Serialize fixes its layout by call
 * order. STC_UpdateBag reuses ProtoLogin.Bag_Data, so bag entries have the same format as the
 * login bag list.
 */
using ProtocolBuffer;
using System.Collections.Generic;

namespace ProtoMain
{
    public class STC_UpdateGold: IExtensible
    {
        /// <summary>
        /// Gold is a signed int here, while RoleData.Gold is a uint, so code that copies one into
        /// the other must convert between them.
        /// </summary>
        public int Gold;

        public STC_UpdateGold()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<int>(ref this.Gold);		// <-字段的名字
        }
    }

	public class STC_UpdateGem: IExtensible
    {
        public int Gem;

        public STC_UpdateGem()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<int>(ref this.Gem);		// <-字段的名字
        }
    }

	public class STC_UpdateFeel: IExtensible
    {
        /// <summary>
        /// Girlid is a ushort and Feel a signed short, matching the types of GirlId and
        /// Girl_Feeling in GirlBinaryData.
        /// </summary>
        public ushort Girlid;
		public short Feel;

        public STC_UpdateFeel()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.Girlid);		// <-字段的名字
			ar.DoSomething<short>(ref this.Feel);		// <-字段的名字
        }
    }

	public class STC_UpdateAttrValue: IExtensible
    {
        public byte type;
		public short value;

        public STC_UpdateAttrValue()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<short>(ref this.value);		// <-字段的名字
        }
    }

	public class STC_UpdateBag: IExtensible
    {

public List<ProtoLogin.Bag_Data> Bag_List = new List<ProtoLogin.Bag_Data>();
        public STC_UpdateBag()
        {
        }

        public void Serialize(IArchive ar)
        {
		// Uses the same counted pattern as the other lists: a ushort count, then that many
		// Bag_Data records appended to Bag_List.
		ushort num0 = 0;
			ar.DoSomething<ushort>(ref num0);
			for (int i = 0, count = (int)(num0); i < count; ++i)
			{
				ProtoLogin.Bag_Data data = new ProtoLogin.Bag_Data();
				ar.DoSomething(data);
				this.Bag_List.Add(data);
			}
        }
    }

	public class CTS_SaveNewbie: IExtensible
    {
        public byte value;

        public CTS_SaveNewbie()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.value);		// <-字段的名字
        }
    }

	public class STC_SaveNewbie: IExtensible
    {
        public byte value;

        public STC_SaveNewbie()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.value);		// <-字段的名字
        }
    }

	public class CTS_DownLoadPath: IExtensible
    {
        public byte type;
		public string name;

        public CTS_DownLoadPath()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<string>(ref this.name);		// <-字段的名字
        }
    }

	/// <summary>
	/// The reply keeps type and name from the request and adds a path string, in the order type,
	/// path, name.
	/// </summary>
	public class STC_DownLoadPath: IExtensible
    {
        public byte type;
		public string path;
		public string name;

        public STC_DownLoadPath()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<string>(ref this.path);		// <-字段的名字
			ar.DoSomething<string>(ref this.name);		// <-字段的名字
        }
    }

	public class CTS_SetHead: IExtensible
    {
        public byte type;
		public byte id;

        public CTS_SetHead()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<byte>(ref this.id);		// <-字段的名字
        }
    }

	/// <summary>
	/// Uses the same two-byte type and id layout as the request.
	/// </summary>
	public class STC_SetHead: IExtensible
    {
        public byte type;
		public byte id;

        public STC_SetHead()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<byte>(ref this.id);		// <-字段的名字
        }
    }

	/// <summary>
	/// gift_count is one byte, the same width as RoleBinaryData.gift_count.
	/// </summary>
	public class STC_GiftCount: IExtensible
    {
        public byte gift_count;

        public STC_GiftCount()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.gift_count);		// <-字段的名字
        }
    }

}
