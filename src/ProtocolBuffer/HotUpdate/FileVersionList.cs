/*
 * Writes or reads the version file's list, depending on which archive is passed in.
 */
using System.Collections.Generic;

namespace ProtocolBuffer.HotUpdate
{
    /// <summary>
    /// The version file: a ushort count, then that many FileVersionInfo.
    /// </summary>
    public class FileVersionList : IExtensible
    {
        public List<FileVersionInfo> AllFile = new List<FileVersionInfo>();

        public void Serialize(IArchive ar)
        {
            ushort count = (ushort)this.AllFile.Count;
            ar.DoSomething<ushort>(ref count);
            for (int i = 0; i < count; ++i)
            {
                // When reading, count holds the value just read and missing entries are created:
                // count 2 read into an empty list adds two.
                if (i == this.AllFile.Count)
                    this.AllFile.Add(new FileVersionInfo());
                ar.DoSomething(this.AllFile[i]);
            }
        }
    }
}
