// Stand-in for GCloud Dolphin's update manager. There is no update server here, so the installed
// version is always the newest. Each drive of a started service does one step on the caller's
// thread: a resource update first extracts the shipped SyncFolder (streaming assets) into the data
// folder on the first start, then the service reports the current version as the newest. Continue
// (asked after a newer version or an error) finishes the update with nothing to fetch.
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
            info.isCurrentNewest = true;
            info.updateType = source ? UpdateType.UpdateType_Source : UpdateType.UpdateType_Program;
            info.versionStr = source ? mDateInterface.GetCurrentSourceVersion() : mDateInterface.GetCurrentProgramVersion();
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
