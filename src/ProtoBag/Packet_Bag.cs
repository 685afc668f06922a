/*
 * Defines the bag messages: client requests (CTS_) and server replies (STC_) for using, selling,
 * putting on and taking off an item, plus a lucky-bag notice. Each class implements IExtensible
 * with a Serialize method that passes its fields by reference to the archive's DoSomething.
 * Handlers in the ExecuteFunc classes fill STC_ types with Serializer.Deserialize and send CTS_
 * types through the client network.
 */
using ProtocolBuffer;

namespace ProtoBag
{
    #region * CTS_Use
    /// <summary>
    /// 使用道具
    /// </summary>
    public class CTS_Use : IExtensible
    {
        /// <summary>
        /// 包栏的格子位置（从零开始）
        /// </summary>
		public byte index;


        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            // A byte index limits the bag slot to the range 0 to 255.
            ar.DoSomething(ref index);

        }
        #endregion
    }
    #endregion

    #region * STC_Use
    /// <summary>
    /// 使用道具回复
    /// </summary>
    public class STC_Use : IExtensible
    {
        /// <summary>
        /// The use reply carries a single byte index, the same layout as CTS_Use.
        /// </summary>
        public byte index;

        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref index);

        }
        #endregion
    }
    #endregion

    #region * CTS_Sell
    /// <summary>
    /// 出售道具
    /// </summary>
    public class CTS_Sell : IExtensible
    {
        /// <summary>
        /// The sell request has the same one-byte layout as the use request.
        /// </summary>
        public byte index;

        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref index);

        }
        #endregion
    }
    #endregion

    #region * STC_Sell
    /// <summary>
    /// 出售反馈
    /// </summary>
    public class STC_Sell : IExtensible
    {
        public byte index;

        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref index);

        }
        #endregion
    }
    #endregion

    #region * CTS_PutOn
    /// <summary>
    /// 穿戴道具
    /// </summary>
    public class CTS_PutOn : IExtensible
    {
        /// <summary>
        /// 包栏的格子位置（从零开始）
        /// </summary>
		public byte index;

        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            // The put-on request sends only the slot index, like the other bag requests.
            ar.DoSomething(ref index);

        }
        #endregion
    }
    #endregion

    #region * STC_PutOn
    /// <summary>
    /// 穿戴道具反馈
    /// </summary>
    public class STC_PutOn : IExtensible
    {
        public byte index;

        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref index);

        }
        #endregion
    }
    #endregion

    #region * CTS_GetOff
    /// <summary>
    /// 脱掉道具
    /// </summary>
    public class CTS_GetOff : IExtensible
    {
        /// <summary>
        /// 包栏的格子位置（从零开始）
        /// </summary>
		public byte index;


        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref index);

        }
        #endregion
    }
    #endregion

    #region * STC_GetOff
    /// <summary>
    /// 脱掉道具反馈
    /// </summary>
    public class STC_GetOff : IExtensible
    {
        public byte index;
        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            // The take-off reply mirrors the request: one byte for the slot index.
            ar.DoSomething(ref index);

        }
        #endregion
    }
    #endregion

    #region * STC_NotifyFudai
    /// <summary>
    /// 获得福袋
    /// </summary>
    public class STC_NotifyFudai : IExtensible
    {
        public uint itemid;

        #region IExtensible接口
        public void Serialize(IArchive ar)
        {
            // Unlike the other bag messages, this one carries a uint item id instead of a slot
            // index.
            ar.DoSomething(ref itemid);
        }
        #endregion
    }
    #endregion
}
