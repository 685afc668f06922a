/*
 * Defines a mail entry with its attached items, plus CTS_GetMail, a request with an empty body.
 * Mail_Data sends title, content, time and read, then a ushort count followed by that many
 * MailItem records, each a uint id and an int count.
 */
using ProtocolBuffer;
using System.Collections.Generic;

namespace ProtoMail
{
    public class MailItem: IExtensible
    {
        public uint id;
		public int count;

        public MailItem()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<uint>(ref this.id);		// <-字段的名字
			ar.DoSomething<int>(ref this.count);		// <-字段的名字
        }
    }

	public class Mail_Data: IExtensible
    {
        public string title;
		public uint id;
		public string content;
		public uint time;
		public sbyte read;

public List<MailItem> itemlist = new List<MailItem>();
        public Mail_Data()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<string>(ref this.title);		// <-字段的名字
			ar.DoSomething<string>(ref this.content);		// <-字段的名字
			ar.DoSomething<uint>(ref this.time);		// <-字段的名字
			ar.DoSomething<sbyte>(ref this.read);		// <-字段的名字
		// A count of 0 leaves itemlist as it was, and any entries read are appended to what the
		// list already held.
		ushort num0 = 0;
			ar.DoSomething<ushort>(ref num0);
			for (int i = 0, count = (int)(num0); i < count; ++i)
			{
				MailItem data = new MailItem();
				ar.DoSomething(data);
				this.itemlist.Add(data);
			}
        }
    }

	public class CTS_GetMail: IExtensible
    {

        public CTS_GetMail()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

}
