/*
 * Handler signatures for connection events and actions, plus enums for login channel, encryption
 * method and client platform.
 */
namespace GCloud
{
    public delegate void ConnectEventHandler(Result result, ConnectedInfo loginInfo);
    public delegate void DisconnectEventHandler(Result result);
    public delegate void ConnectorErrorEventHandler(Result result);
    public delegate void ActionDelegate(Result result, ActionBufferBase action);

    /// <summary>
    /// No member uses 4, so Guest is 5 and the later members follow it; position in the list does
    /// not give the value.
    /// </summary>
    public enum ChannelType
    {
        None = 0,
        Wechat = 1,  //微信
        QQ = 2,
        WTLogin = 3,
        Guest = 5,
        AutoLogin = 6,
        QQByQR = 7,  //二维码登录
        WechatByQR = 8
    }

    public enum EncryptMethod
    {
        None = 0,
        Tea = 1,
        QQ = 2,
        Aes = 3,
        Aes2 = 4
    }

    public enum ClientType
    {
        None = 0,
        Android = 1,
        IOS = 2,
        PC = 3
    }
}
