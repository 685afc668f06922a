using System.IO;

namespace ProtocolBuffer.HotUpdate
{
    /// <summary>
    /// Reads a version file written by the update server.
    /// </summary>
    public class FileVersionFunc
    {
        public FileVersionList UnPackage(string path)
        {
            FileVersionList list = new FileVersionList();
            Serializer.Deserialize(list, File.ReadAllBytes(path));
            return list;
        }
    }
}
