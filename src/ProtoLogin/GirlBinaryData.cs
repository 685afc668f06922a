/*
 * Describes the per-girl save record and its nested parts. PY_Data, WX_Data, GZ_Data, Bag_Data and
 * Collect_Item each move a fixed sequence of scalars and strings. Collect_Data and GirlBinaryData
 * are built from those types: each list is written as a ushort count followed by that many nested
 * items, and each item is passed to ar.DoSomething. The sequence of calls is the binary layout and
 * must match the peer exactly.
 */
using ProtocolBuffer;
using System.Collections.Generic;

namespace ProtoLogin
{
    public class PY_Data: IExtensible
    {
        public ushort day;
		public string path;
		public byte choose;
		public byte good;

        public PY_Data()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.day);		// <-字段的名字
			ar.DoSomething<string>(ref this.path);		// <-字段的名字
			ar.DoSomething<byte>(ref this.choose);		// <-字段的名字
			ar.DoSomething<byte>(ref this.good);		// <-字段的名字
        }
    }

	public class WX_Data: IExtensible
    {
        public ushort day;
		public string path;
		public sbyte chat;
		public byte choose;
		public uint timestamp;

        public WX_Data()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.day);		// <-字段的名字
			ar.DoSomething<string>(ref this.path);		// <-字段的名字
			ar.DoSomething<sbyte>(ref this.chat);		// <-字段的名字
			ar.DoSomething<byte>(ref this.choose);		// <-字段的名字
			ar.DoSomething<uint>(ref this.timestamp);		// <-字段的名字
        }
    }

	public class GZ_Data: IExtensible
    {
        public byte worknum;
		public uint starttime;

        public GZ_Data()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.worknum);		// <-字段的名字
			ar.DoSomething<uint>(ref this.starttime);		// <-字段的名字
        }
    }

	public class Bag_Data: IExtensible
    {
        public ushort id;
		public byte type;
		public ushort count;
		public byte equip;

        public Bag_Data()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.id);		// <-字段的名字
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.count);		// <-字段的名字
			ar.DoSomething<byte>(ref this.equip);		// <-字段的名字
        }
    }

	/// <summary>
	/// id is an int and count is a signed short, which differ from the ushort id and ushort count
	/// in Bag_Data.
	/// </summary>
	public class Collect_Item: IExtensible
    {
        public int id;
		public byte type;
		public short count;

        public Collect_Item()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<int>(ref this.id);		// <-字段的名字
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
			ar.DoSomething<short>(ref this.count);		// <-字段的名字
        }
    }

	/// <summary>
	/// Holds six separate lists. Each is read as its own ushort count followed by that many
	/// Collect_Item entries, always in the order hy, yy, xz, zp, zc, zl.
	/// </summary>
	public class Collect_Data: IExtensible
    {

public List<Collect_Item> hy = new List<Collect_Item>();
public List<Collect_Item> yy = new List<Collect_Item>();
public List<Collect_Item> xz = new List<Collect_Item>();
public List<Collect_Item> zp = new List<Collect_Item>();
public List<Collect_Item> zc = new List<Collect_Item>();
public List<Collect_Item> zl = new List<Collect_Item>();
        public Collect_Data()
        {
        }

        public void Serialize(IArchive ar)
        {
		// The count local starts at 0 and is passed by ref, so the loop runs for whatever value
		// the archive leaves in it. Each step creates a fresh Collect_Item and appends it, and
		// entries already in hy are kept. For example, a count of 3 appends three items, and the
		// next ushort is then taken as the yy count.
		ushort hy_num0 = 0;
			ar.DoSomething<ushort>(ref hy_num0);
			for (int i = 0, count = (int)(hy_num0); i < count; ++i)
			{
				Collect_Item data = new Collect_Item();
				ar.DoSomething(data);
				this.hy.Add(data);
			}
			// Each following block repeats the count-then-items pattern. A count of 0 adds nothing
			// and moves straight on to the next list's count.
			ushort yy_num0 = 0;
			ar.DoSomething<ushort>(ref yy_num0);
			for (int i = 0, count = (int)(yy_num0); i < count; ++i)
			{
				Collect_Item data = new Collect_Item();
				ar.DoSomething(data);
				this.yy.Add(data);
			}
			ushort xz_num0 = 0;
			ar.DoSomething<ushort>(ref xz_num0);
			for (int i = 0, count = (int)(xz_num0); i < count; ++i)
			{
				Collect_Item data = new Collect_Item();
				ar.DoSomething(data);
				this.xz.Add(data);
			}
			ushort zp_num0 = 0;
			ar.DoSomething<ushort>(ref zp_num0);
			for (int i = 0, count = (int)(zp_num0); i < count; ++i)
			{
				Collect_Item data = new Collect_Item();
				ar.DoSomething(data);
				this.zp.Add(data);
			}
			ushort zc_num0 = 0;
			ar.DoSomething<ushort>(ref zc_num0);
			for (int i = 0, count = (int)(zc_num0); i < count; ++i)
			{
				Collect_Item data = new Collect_Item();
				ar.DoSomething(data);
				this.zc.Add(data);
			}
			ushort zl_num0 = 0;
			ar.DoSomething<ushort>(ref zl_num0);
			for (int i = 0, count = (int)(zl_num0); i < count; ++i)
			{
				Collect_Item data = new Collect_Item();
				ar.DoSomething(data);
				this.zl.Add(data);
			}
        }
	}

	/// <summary>
	/// Serializes four scalar or string fields, then three counted lists (WX_Data, PY_Data and
	/// plain uint PassTime values), and finally TaskData as one nested record with no count before
	/// it.
	/// </summary>
	public class GirlBinaryData: IExtensible
    {
        public ushort GirlId;
		public short Girl_Feeling;
		public sbyte Girl_Progress;
		public string Girl_Path;

public List<WX_Data> Girl1_wxlist = new List<WX_Data>();
public List<PY_Data> Girl_pylist = new List<PY_Data>();
		public List<uint> PassTime = new List<uint>();
public GZ_Data TaskData = new GZ_Data();
        public GirlBinaryData()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<ushort>(ref this.GirlId);		// <-字段的名字
			ar.DoSomething<short>(ref this.Girl_Feeling);		// <-字段的名字
			ar.DoSomething<sbyte>(ref this.Girl_Progress);		// <-字段的名字
			ar.DoSomething<string>(ref this.Girl_Path);		// <-字段的名字
		// The ushort count limits each list to 65535 entries, and items are appended to
		// Girl1_wxlist rather than replacing its contents.
		ushort num0 = 0;
			ar.DoSomething<ushort>(ref num0);
			for (int i = 0, count = (int)(num0); i < count; ++i)
			{
				WX_Data data = new WX_Data();
				ar.DoSomething(data);
				this.Girl1_wxlist.Add(data);
			}
			ushort num1 = 0;
			ar.DoSomething<ushort>(ref num1);
			for (int i = 0, count = (int)(num1); i < count; ++i)
			{
				PY_Data data = new PY_Data();
				ar.DoSomething(data);
				this.Girl_pylist.Add(data);
			}
			ushort num2 = 0;
			ar.DoSomething<ushort>(ref num2);
			for (int i = 0, count = (int)(num2); i < count; ++i)
			{
				uint data = 0;
				ar.DoSomething<uint>(ref data);
				this.PassTime.Add(data);
			}
			// TaskData is the instance created by the field initializer and is filled in place
			// rather than replaced.
			ar.DoSomething(this.TaskData);		// <-字段的名字
        }
    }

}
