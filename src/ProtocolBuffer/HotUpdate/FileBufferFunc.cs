using System;
using System.IO;
using System.IO.Compression;
using System.Threading;

namespace ProtocolBuffer.HotUpdate
{
    /// <summary>
    /// Unpacks a downloaded .o resource archive (a zip archive) into a folder on a worker thread,
    /// overwriting files already there; bDoThread stays true until it has finished.
    /// </summary>
    public class FileBufferFunc
    {
        public volatile bool bDoThread;

        public void UnPackage(string archivePath, string directory)
        {
            Start(archivePath, () => ZipFile.ExtractToDirectory(archivePath, directory, true));
        }

        public void UnPackage(byte[] archive, string directory)
        {
            Start("archive in memory", () => ZipFile.ExtractToDirectory(new MemoryStream(archive), directory, true));
        }

        private void Start(string name, Action unpack)
        {
            bDoThread = true;
            Thread thread = new Thread(() =>
            {
                try
                {
                    unpack();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogErrorFormat("UnPackage {0}: {1}", name, e.Message);
                }
                finally
                {
                    bDoThread = false;
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
