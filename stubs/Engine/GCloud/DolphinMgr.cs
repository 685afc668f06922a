// Stand-in for GCloud Dolphin's update manager. There is no update server here: the newest program
// version is the setting ENGINE_NEWEST_VERSION (default: the installed one), resources are always the
// newest. Each drive of a started service does one step on the caller's thread: a resource update
// first extracts the shipped SyncFolder (streaming assets) into the data folder on the first start,
// then the service reports the newest version. Continue (asked after a newer version or an error)
// finishes the update: a newer program is reported downloaded (OnNoticeInstallApk), else nothing is
// fetched.
using System.IO;
using UnityEngine;

namespace GCloud.Dolphin
{
    internal class DolphinMgr : DolphinMgrInterface
    {
        private const string SyncFolderName = "SyncFolder";
        private const string ExtractMarkName = "DolphinFirstExtract.txt";

        private readonly DolphinCallBackInterface mCallBack;
        private readonly DolphinDateInterface mDateInterface;
        private UpdateInitInfo mInitInfo;
        private bool mRunning;
        private bool mVersionReported;
        private bool mContinueAsked;
        private string mNewerProgram;

        public DolphinMgr(DolphinCallBackInterface callBack, DolphinDateInterface dateInterface)
        {
            mCallBack = callBack;
            mDateInterface = dateInterface;
        }

        public bool InitUpdateMgr(UpdateInitInfo initInfo, bool manualUpdate, StringInitType stringInitType)
        {
            mInitInfo = initInfo;
            return initInfo != null;
        }

        public bool StartUpdateService()
        {
            if (mInitInfo == null)
            {
                return false;
            }
            mRunning = true;
            mVersionReported = false;
            mContinueAsked = false;
            return true;
        }

        public void DriveUpdateService()
        {
            if (!mRunning)
            {
                return;
            }
            if (mContinueAsked)
            {
                mContinueAsked = false;
                mRunning = false;
                if (mNewerProgram != null)
                    mCallBack.OnNoticeInstallApk(Path.Combine(mDateInterface.GetUpdateTempPath(), "update.apk"));
                else
                    mCallBack.OnNoticeUpdateSuccess();
                return;
            }
            if (mVersionReported)
            {
                return;
            }
            bool source = mInitInfo.updateInitType == UpdateInitType.UpdateInitType_OnlySource;
            if (source && ExtractShippedSource())
            {
                mCallBack.OnNoticeFirstExtractSuccess();
            }
            mVersionReported = true;
            NewVersionInfo info = new NewVersionInfo();
            mNewerProgram = NewerProgram();
            info.isCurrentNewest = mNewerProgram == null;
            info.updateType = source ? UpdateType.UpdateType_Source : UpdateType.UpdateType_Program;
            info.versionStr = source ? mDateInterface.GetCurrentSourceVersion() : mNewerProgram ?? mDateInterface.GetCurrentProgramVersion();
            mCallBack.OnNoticeNewVersionInfo(info);
        }

        public void StopUpdateService()
        {
            mRunning = false;
        }

        public void Continue()
        {
            mContinueAsked = mRunning;
        }

        /// <summary>The setting ENGINE_NEWEST_VERSION when a program update asks and it is newer than the installed version, else null.</summary>
        private string NewerProgram()
        {
            System.Version newest, current;
            string setting = System.Environment.GetEnvironmentVariable("ENGINE_NEWEST_VERSION");
            if (mInitInfo.updateInitType != UpdateInitType.UpdateInitType_OnlyProgram || !System.Version.TryParse(setting, out newest)
                || !System.Version.TryParse(mDateInterface.GetCurrentProgramVersion(), out current) || newest <= current)
            {
                return null;
            }
            return setting;
        }

        /// <summary>
        /// Copies every shipped file into the data folder's SyncFolder, on the first start only (a
        /// mark file in the temporary folder records it). Returns whether it extracted.
        /// </summary>
        private bool ExtractShippedSource()
        {
            string markPath = Path.Combine(mDateInterface.GetUpdateTempPath(), ExtractMarkName);
            if (File.Exists(markPath))
            {
                return false;
            }
            string from = Path.Combine(Application.streamingAssetsPath, SyncFolderName);
            if (!Directory.Exists(from))
            {
                Debug.LogError("Dolphin: no shipped " + SyncFolderName + " at " + from);
                return false;
            }
            string to = Path.Combine(mDateInterface.GetUpdateSourceSavePath(), SyncFolderName);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(markPath));
            File.WriteAllText(markPath, mDateInterface.GetCurrentProgramVersion());
            return true;
        }
    }
}
