namespace ProtocolBuffer.HotUpdate
{
    /// <summary>
    /// One resource file of a version list: its path, its MD5 and its number on the update server.
    /// </summary>
    public class FileVersionInfo : IExtensible
    {
        public string path;
        public string md5;
        public uint num;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething<string>(ref this.path);
            ar.DoSomething<string>(ref this.md5);
            ar.DoSomething<uint>(ref this.num);
        }
    }
}
