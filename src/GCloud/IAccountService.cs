/*
 * Login, Logout, Reset and RefreshAccessToken return void, and each has a matching event whose
 * handler receives a Result; Initialize returns a bool and also has its own event.
 */
namespace GCloud
{
    public delegate void AccountInitializeHandle(Result result, ApolloBufferBase initInfo);
    public delegate void AccountLoginHandle(Result result, AccountInfo accountInfo);
    public delegate void AccountLogoutHandle(Result result);
    public delegate void AccountResetHandle(Result result);

    public interface IAccountService : IServiceBase
    {
        event AccountInitializeHandle InitializeEvent;
        event AccountLoginHandle LoginEvent;
        event AccountLogoutHandle LogoutEvent;
        event AccountResetHandle ResetEvent;
        event RefreshAccessTokenHandler RefreshAtkEvent;

        bool Initialize(ApolloBufferBase initInfo);
        void Login(ChannelType channel);
        void Logout();
        /// <summary>
        /// Fills the caller's AccountInfo through ref, and the returned Result carries the status.
        /// </summary>
        Result GetRecord(ref AccountInfo accountInfo);
        string GetAppId(ChannelType platform);
        void RefreshAccessToken();
        bool IsPlatformInstalled(ChannelType platform);
        bool IsPlatformSupportApi(ChannelType platform);
        void Reset();
    }
}
