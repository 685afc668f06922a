namespace ProtocolBuffer
{
    /// <summary>
    /// A message: its Serialize hands each field to the archive in wire order, and the same method
    /// reads or writes depending on the archive.
    /// </summary>
    public interface IExtensible
    {
        void Serialize(IArchive ar);
    }
}
