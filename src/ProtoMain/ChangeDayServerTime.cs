/*
 * Defines the day-change request, which carries one select byte, and its reply, which carries a
 * uint passtime and a path string. Also defines the server-time query, which has an empty body,
 * and its reply, which returns a signed int ServerTimeStamp.
 */
using ProtocolBuffer;

namespace ProtoMain
{
    public class CTS_ChangeDay: IExtensible
    {
        public byte select;

        public CTS_ChangeDay()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<byte>(ref this.select);		// <-字段的名字
        }
    }

	public class STC_ChangeDay: IExtensible
    {
        public uint passtime;
		public string path;

        public STC_ChangeDay()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<uint>(ref this.passtime);		// <-字段的名字
			ar.DoSomething<string>(ref this.path);		// <-字段的名字
        }
    }

	public class CTS_ServerTime: IExtensible
    {

        public CTS_ServerTime()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

	public class STC_ServerTime: IExtensible
    {
        /// <summary>
        /// This is a signed int, unlike the uint passtime and the uint timestamps used elsewhere.
        /// </summary>
        public int ServerTimeStamp;

        public STC_ServerTime()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<int>(ref this.ServerTimeStamp);		// <-字段的名字
        }
    }

}
