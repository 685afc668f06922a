/*
 * Shared static settings for the GCloud layer: the native plugin name, a message version, a
 * sequence counter and the initialization info.
 */
using System;

namespace GCloud
{
    public class GCloudCommon
    {
        private static uint msgSeq = 1;
        public static byte MsgVersion = 1;

        public static uint MsgSeq
        {
            get
            {
                // Each read adds 2 before returning, so values run 3, 5, 7 and stay odd.
                msgSeq += 2;
                return msgSeq;
            }
        }

        private static InitializeInfo initializeInfo;
        public static InitializeInfo InitializeInfo
        {
            get
            {
                // Throws until something assigns InitializeInfo.
                if (null == initializeInfo)
                {
                    throw new Exception("IGCloud.Instance.Initialize must be called before using GCloud!");
                }
                return initializeInfo;
            }
            set { initializeInfo = value; }
        }

        public const string PluginName = "gcloud";
        public const string ABasePluginName = "abase";
    }
}
