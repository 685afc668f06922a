/*
 * Holds the mail-list reply and the read and claim messages, which refer to a mail by a one-byte
 * index. STC_GetMail reads a ushort count followed by that many Mail_Data records, each with its
 * own counted item list. STC_NewMail has an empty body.
 */
using ProtocolBuffer;
using System.Collections.Generic;
using UnityEngine;

namespace ProtoMail
{
    public class STC_GetMail: IExtensible
    {

public List<Mail_Data> Mail_List = new List<Mail_Data>();
        public STC_GetMail()
        {
        }

        public void Serialize(IArchive ar)
        {
		ushort num0 = 0;
			ar.DoSomething<ushort>(ref num0);
			for (int i = 0, count = (int)(num0); i < count; ++i)
			{
				Mail_Data data = new Mail_Data();
				ar.DoSomething(data);
				this.Mail_List.Add(data);
			}
        }
    }

	public class CTS_MailRead: IExtensible
    {
        /// <summary>
        /// index is a single byte, so it can only address positions 0 to 255.
        /// </summary>
        public byte index;

        public CTS_MailRead()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.index);		// <-字段的名字
        }
    }

	public class STC_MailRead: IExtensible
    {
        public byte index;

        public STC_MailRead()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.index);		// <-字段的名字
        }
    }

	public class CTS_GetMailItem: IExtensible
    {
        public byte index;

        public CTS_GetMailItem()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.index);		// <-字段的名字
        }
    }

	public class STC_GetMailItem: IExtensible
    {
        /// <summary>
        /// The reply uses the same one-byte index layout as the claim request.
        /// </summary>
        public byte index;

        public STC_GetMailItem()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.index);		// <-字段的名字
        }
    }

	public class STC_NewMail: IExtensible
    {

        public STC_NewMail()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

}
