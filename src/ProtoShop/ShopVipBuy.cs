/*
 * Defines the shop and purchase messages: buying by menu and item index, claiming a VIP gift, the
 * Android and iOS purchase requests, the purchase-state reply, and buying a girl. The order of
 * calls in each Serialize fixes that message's layout.
 */
using ProtocolBuffer;

namespace ProtoShop
{
    public class CTS_ShopBuy: IExtensible
    {
        public byte menu_index;
		public byte item_index;

        public CTS_ShopBuy()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.menu_index);		// <-字段的名字
			ar.DoSomething<byte>(ref this.item_index);		// <-字段的名字
        }
    }

	/// <summary>
	/// itemid is a uint here but a string in STC_BuyState, so the two replies cannot be read with
	/// the same layout.
	/// </summary>
	public class STC_ShopBuy: IExtensible
    {
        public uint itemid;
		public ushort count;

        public STC_ShopBuy()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<uint>(ref this.itemid);		// <-字段的名字
			ar.DoSomething<ushort>(ref this.count);		// <-字段的名字
        }
    }

	public class CTS_VipGift: IExtensible
    {
        public byte vip;

        public CTS_VipGift()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.vip);		// <-字段的名字
        }
    }

	public class STC_VipGift: IExtensible
    {
        public byte vip;

        public STC_VipGift()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.vip);		// <-字段的名字
        }
    }

	/// <summary>
	/// Sends signature, originalJson and area as three strings in that order, and this class does
	/// not transform them.
	/// </summary>
	public class CTS_BuyAndriodItem: IExtensible
    {
        public string signature;
		public string originalJson;
		public string area;

        public CTS_BuyAndriodItem()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<string>(ref this.signature);		// <-字段的名字
			ar.DoSomething<string>(ref this.originalJson);		// <-字段的名字
			ar.DoSomething<string>(ref this.area);		// <-字段的名字
        }
    }

	/// <summary>
	/// type is signed here, unlike most type fields in these messages, and it is written before
	/// receipt_data and area.
	/// </summary>
	public class CTS_BugIosItem: IExtensible
    {
        public sbyte type;
		public string receipt_data;
		public string area;

        public CTS_BugIosItem()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<sbyte>(ref this.type);		// <-字段的名字
			ar.DoSomething<string>(ref this.receipt_data);		// <-字段的名字
			ar.DoSomething<string>(ref this.area);		// <-字段的名字
        }
    }

	public class STC_BuyState: IExtensible
    {
        public string itemid;
		public string orderid;

        public STC_BuyState()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<string>(ref this.itemid);		// <-字段的名字
			ar.DoSomething<string>(ref this.orderid);		// <-字段的名字
        }
    }

	/// <summary>
	/// girlid is a byte in this pair, narrower than the ushort or int girlid used by other
	/// messages.
	/// </summary>
	public class CTS_BuyGirl: IExtensible
    {
        public byte girlid;
		public byte type;

        public CTS_BuyGirl()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.girlid);		// <-字段的名字
			ar.DoSomething<byte>(ref this.type);		// <-字段的名字
        }
    }

	public class STC_BuyGirl: IExtensible
    {
        public byte girlid;

        public STC_BuyGirl()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.girlid);		// <-字段的名字
        }
    }

}
