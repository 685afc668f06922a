/*
 * Defines the date messages: an invitation request with a type and place id, its one-byte result,
 * a street request with a place id, and a street reply that adds a path byte. Each Serialize
 * passes its fields to the archive in declaration order.
 */
using ProtocolBuffer;


namespace ProtoDate
{
    /// <summary>
    /// 选择活动状态
    /// </summary>
    public class CTS_InviteGirl : IExtensible
    {
        public byte type;        
        public byte placid;

        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            // type is handed to the archive before placid; the call order is the field order the
            // archive sees.
            ar.DoSomething(ref type);
            ar.DoSomething(ref placid);
        }
        #endregion
    }

    /// <summary>
    /// 约会邀请返回
    /// </summary>
    public class STC_InviteGirl : IExtensible
    {
        public byte result;

        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref result);
        }
        #endregion
    }

    //约会请求
    public class CTS_GoStreet : IExtensible
    {                     
        public byte placeid;
        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref placeid);
        }
        #endregion
    }

    //约会返回
    public class STC_GoStreet : IExtensible
    {         
        public byte placeid;
        public byte path;
        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            // The reply returns the place id first, then the path byte.
            ar.DoSomething(ref placeid);
            ar.DoSomething(ref path);
        }
        #endregion
    }
}
