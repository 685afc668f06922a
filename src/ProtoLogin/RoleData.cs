/*
 * Models the player's role record. RoleData holds account-level values, a byte shop list, a list
 * of Collect_Data and a nested RoleBinaryData, which carries work, study, attribute, counter, bag
 * and gift state. GirlInfo is a fixed six-field summary. The wire order follows the DoSomething
 * calls, not the order the fields are declared in. RoleBinaryData.Serialize also calls into the
 * sign-in button partway through the stream whenever a MainBtnsCtr instance exists.
 */
using ProtocolBuffer;
using System.Collections.Generic;
using UnityEngine;

namespace ProtoLogin
{
    public class GirlInfo: IExtensible
    {
        public byte Head;
		public byte Day;
		public short Collect;
		public byte Activity;
		public byte Lock;
		public short Girl_Feeling;

        public GirlInfo()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.Head);		// <-字段的名字
			ar.DoSomething<byte>(ref this.Day);		// <-字段的名字
			ar.DoSomething<short>(ref this.Collect);		// <-字段的名字
			ar.DoSomething<byte>(ref this.Activity);		// <-字段的名字
			ar.DoSomething<byte>(ref this.Lock);		// <-字段的名字
			ar.DoSomething<short>(ref this.Girl_Feeling);		// <-字段的名字
        }
    }

	public class RoleBinaryData: IExtensible
    {
        public byte Work_Count;
		/// <summary>
		/// StudyType is private but is still serialized by ref, so the stream sets it while code
		/// outside the class cannot read it.
		/// </summary>
		private byte StudyType;
		public short wh_value;
		public short ys_value;
		public short tn_value;
		public short rz_value;
		public byte hc_count;
		public byte ds_count;
		public byte zf_count;
		public byte wg_count;
		public byte yh_count;
		public byte SigninCount;
		public byte SigninActivity;
		public uint Money;
		public byte Head;
		public byte gift_count;
		public short hc_add;
		public short ds_add;
		public short zf_add;
		public short wg_add;
		public short yh_add;
		public byte vip6_gift;
		public byte vip7_gift;
		public byte Girl_DatePlace;
		public byte Girl_DatePath;
		public byte hylg_count;
		public byte hylg_add;
		public byte yy_count;
		public byte yy_add;
		public byte dl_count;
		public byte dl_add;

public List<GZ_Data> Work_List = new List<GZ_Data>();
public GZ_Data StudyData = new GZ_Data();
public List<Bag_Data> Bag_List = new List<Bag_Data>();
        public RoleBinaryData()
        {
        }

        public void Serialize(IArchive ar)
        {
		// Work_List comes first on the wire even though Work_Count is declared first. StudyData
		// follows as one nested GZ_Data with no count before it.
		ushort num0 = 0;
			ar.DoSomething<ushort>(ref num0);
			for (int i = 0, count = (int)(num0); i < count; ++i)
			{
				GZ_Data data = new GZ_Data();
				ar.DoSomething(data);
				this.Work_List.Add(data);
			}
			ar.DoSomething<byte>(ref this.Work_Count);		// <-字段的名字
			ar.DoSomething(this.StudyData);		// <-字段的名字
			ar.DoSomething<byte>(ref this.StudyType);		// <-字段的名字
			ar.DoSomething<short>(ref this.wh_value);		// <-字段的名字
			ar.DoSomething<short>(ref this.ys_value);		// <-字段的名字
			ar.DoSomething<short>(ref this.tn_value);		// <-字段的名字
			ar.DoSomething<short>(ref this.rz_value);		// <-字段的名字
			ar.DoSomething<byte>(ref this.hc_count);		// <-字段的名字
			ar.DoSomething<byte>(ref this.ds_count);		// <-字段的名字
			ar.DoSomething<byte>(ref this.zf_count);		// <-字段的名字
			ar.DoSomething<byte>(ref this.wg_count);		// <-字段的名字
			ar.DoSomething<byte>(ref this.yh_count);		// <-字段的名字
			ar.DoSomething<byte>(ref this.SigninCount);		// <-字段的名字
			ar.DoSomething<byte>(ref this.SigninActivity);		// <-字段的名字

			// This runs after SigninCount and SigninActivity are processed and before the bag
			// list. The null check lets serialization go on when no MainBtnsCtr instance exists.
			if (MainBtnsCtr.Instance != null)
				MainBtnsCtr.Instance.SignBtnScript.SetSign();
			ushort num2 = 0;
			ar.DoSomething<ushort>(ref num2);
			for (int i = 0, count = (int)(num2); i < count; ++i)
			{
				Bag_Data data = new Bag_Data();
				ar.DoSomething(data);
				this.Bag_List.Add(data);
			}
			ar.DoSomething<uint>(ref this.Money);		// <-字段的名字
			ar.DoSomething<byte>(ref this.Head);		// <-字段的名字
		// This counted block of ints is consumed, and each value goes into a local that is then
		// dropped. Reading the block keeps gift_count and the fields after it aligned with their
		// positions in the stream. For example, a count of 2 takes two ints before gift_count.
		ushort is_num0 = 0;
			ar.DoSomething<ushort>(ref is_num0);
			for (int i = 0, count = (int)(is_num0); i < count; ++i)
			{
				int data = 0;
				ar.DoSomething<int>(ref data);
			}

			ar.DoSomething<byte>(ref this.gift_count);		// <-字段的名字
			ar.DoSomething<short>(ref this.hc_add);		// <-字段的名字
			ar.DoSomething<short>(ref this.ds_add);		// <-字段的名字
			ar.DoSomething<short>(ref this.zf_add);		// <-字段的名字
			ar.DoSomething<short>(ref this.wg_add);		// <-字段的名字
			ar.DoSomething<short>(ref this.yh_add);		// <-字段的名字
			ar.DoSomething<byte>(ref this.vip6_gift);		// <-字段的名字
			ar.DoSomething<byte>(ref this.vip7_gift);		// <-字段的名字
			ar.DoSomething<byte>(ref this.Girl_DatePlace);		// <-字段的名字
			ar.DoSomething<byte>(ref this.Girl_DatePath);		// <-字段的名字
			ar.DoSomething<byte>(ref this.hylg_count);		// <-字段的名字
			ar.DoSomething<byte>(ref this.hylg_add);		// <-字段的名字
			ar.DoSomething<byte>(ref this.yy_count);		// <-字段的名字
			ar.DoSomething<byte>(ref this.yy_add);		// <-字段的名字
			ar.DoSomething<byte>(ref this.dl_count);		// <-字段的名字
			ar.DoSomething<byte>(ref this.dl_add);		// <-字段的名字
        }
    }

	public class RoleData: IExtensible
    {
        public uint Uid;
		public string Name;
		public uint Gold;
		public uint Gem;
		public byte Update_Gift;
		public ushort StudyCount;

public List<byte> Shop_List = new List<byte>();
public List<Collect_Data> Collect_List = new List<Collect_Data>();
public RoleBinaryData BinaryData = new RoleBinaryData();
        public event OnChangeValue Gold_Event;
        public event OnChangeValue Gem_Event;

        /// <summary>
        /// Raises Gold_Event only when at least one handler is attached, so with no subscribers the
        /// call does nothing. Gem_Event_Fun does the same for Gem_Event, and Serialize raises
        /// neither event.
        /// </summary>
        public void Gold_Event_Fun()
        {
            if (Gold_Event != null)
                Gold_Event();
        }

        public void Gem_Event_Fun()
        {
            if (Gem_Event != null)
                Gem_Event();
        }


        public RoleData()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<uint>(ref this.Uid);		// <-字段的名字
			ar.DoSomething<string>(ref this.Name);		// <-字段的名字
			ar.DoSomething<uint>(ref this.Gold);		// <-字段的名字
			ar.DoSomething<uint>(ref this.Gem);		// <-字段的名字
		// Shop_List is a counted list of single bytes, and like the other lists it is appended to
		// rather than cleared.
		ushort num0 = 0;
			ar.DoSomething<ushort>(ref num0);
			for (int i = 0, count = (int)(num0); i < count; ++i)
			{
				byte data = 0;
				ar.DoSomething<byte>(ref data);
				this.Shop_List.Add(data);
			}
			ushort num1 = 0;
			ar.DoSomething<ushort>(ref num1);
			for (int i = 0, count = (int)(num1); i < count; ++i)
			{
				// Each Collect_Data reads its own six counted sub-lists, so one entry here can
				// take up many items in the stream.
				Collect_Data data = new Collect_Data();
				ar.DoSomething(data);
				this.Collect_List.Add(data);
			}

			// BinaryData is filled in place after both lists, and then Update_Gift and StudyCount
			// close the record.
			ar.DoSomething(this.BinaryData);		// <-字段的名字
			ar.DoSomething<byte>(ref this.Update_Gift);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.StudyCount);		// <-字段的名字
        }
    }

}
