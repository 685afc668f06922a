/*
 * Pairs the set-name request and its reply, each a single name string, with CTS_BackGirlInfo and
 * STC_BackGirlInfo, whose Serialize bodies are empty so those messages carry no fields.
 */
using ProtocolBuffer;

namespace ProtoLogin
{
    public class CTS_PlayerSetName: IExtensible
    {
        public string name;

        public CTS_PlayerSetName()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<string>(ref this.name);		// <-字段的名字
        }
    }

	/// <summary>
	/// The reply uses the same single-string layout as the request.
	/// </summary>
	public class STC_PlayerSetName: IExtensible
    {
        public string name;

        public STC_PlayerSetName()
        {
        }

        public void Serialize(IArchive ar)
        {
			ar.DoSomething<string>(ref this.name);		// <-字段的名字
        }
    }

	public class CTS_BackGirlInfo: IExtensible
    {

        public CTS_BackGirlInfo()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

	public class STC_BackGirlInfo: IExtensible
    {

        public STC_BackGirlInfo()
        {
        }

        public void Serialize(IArchive ar)
        {
		}
    }

}
