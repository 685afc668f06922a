// Stand-in for GCloud Dolphin, the update service: the interfaces, settings and notices the game's
// LoginMain and AppUpdateInfo use. DolphinMgr (beside this file) does the work.
namespace GCloud.Dolphin
{
    public enum UpdateInitType
    {
        UpdateInitType_OnlyProgram,
        UpdateInitType_OnlySource
    }

    public enum UpdateType
    {
        UpdateType_Program,
        UpdateType_Source
    }

    public enum StringInitType
    {
        Chinese,
        English
    }

    public enum MessageBoxType
    {
        MessageBoxType_Confirm,
        MessageBoxType_Retry
    }

    public class UpdateInitInfo
    {
        public UpdateInitType updateInitType;
        public string gameUpdateUrl;
        public uint updateChannelId;
        public bool grayUpdate;
    }

    public class NewVersionInfo
    {
        public bool isCurrentNewest;
        public UpdateType updateType;
        public string versionStr;
    }

    /// <summary>
    /// The game's side of an update: the notices the service sends it, on the thread that drives the
    /// service.
    /// </summary>
    public interface DolphinCallBackInterface
    {
        void OnNoticeNewVersionInfo(NewVersionInfo info);
        void OnUpdateProgressInfo(string msg, uint nowSize, uint totalSize, bool isDownloading);
        void OnUpdateMessageBoxInfo(string msg, MessageBoxType msgBoxType, bool isError, uint errorCode);
        void OnNoticeInstallApk(string apkPath);
        void OnNoticeUpdateSuccess();
        void OnNoticeFirstExtractSuccess();
        void OnNoticeChangeSourceVersion(string newVersionStr);
    }

    /// <summary>
    /// The game's folders and versions, as the service reads them.
    /// </summary>
    public interface DolphinDateInterface
    {
        string GetUpdateTempPath();
        string GetUpdateSourceSavePath();
        string GetUpdateApolloPath();
        string GetUserDateString();
        string GetCurrentSourceVersion();
        string GetCurrentProgramVersion();
    }

    public interface DolphinMgrInterface
    {
        bool InitUpdateMgr(UpdateInitInfo initInfo, bool manualUpdate, StringInitType stringInitType);
        bool StartUpdateService();
        void DriveUpdateService();
        void StopUpdateService();
        void Continue();
    }

    public class DolphinFactory
    {
        public DolphinMgrInterface CreateDolphinMgr(DolphinCallBackInterface callBack, DolphinDateInterface dateInterface)
        {
            return new DolphinMgr(callBack, dateInterface);
        }
    }
}
