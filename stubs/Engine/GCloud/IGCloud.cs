// Stand-in for the GCloud SDK's entry point (IGCloud) and the types the game's GCloud sources name:
// Result, InitializeInfo, AccountInfo, ConnectedInfo, IServiceBase, RefreshAccessTokenHandler. There
// is no GCloud service here, so initialising does nothing.
namespace GCloud
{
    public class IGCloud
    {
        private static readonly IGCloud sInstance = new IGCloud();

        public static IGCloud Instance
        {
            get { return sInstance; }
        }

        /// <summary>
        /// No service to set up here; the app id and key go nowhere.
        /// </summary>
        public void Initialize(InitializeInfo initInfo)
        {
        }
    }

    public class InitializeInfo
    {
        public long AppId { get; private set; }
        public string AppKey { get; private set; }

        public InitializeInfo(long appId, string appKey)
        {
            AppId = appId;
            AppKey = appKey;
        }
    }

    public class Result
    {
    }

    public class AccountInfo
    {
    }

    public class ConnectedInfo
    {
    }

    public interface IServiceBase
    {
    }

    public delegate void RefreshAccessTokenHandler(Result result);
}
