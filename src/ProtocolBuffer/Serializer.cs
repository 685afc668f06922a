namespace ProtocolBuffer
{
    /// <summary>
    /// Turns a message into its wire bytes and back; see ArchiveReader and ArchiveWriter.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Fills msg from buf.
        /// </summary>
        public static void Deserialize(IExtensible msg, byte[] buf)
        {
            msg.Serialize(new ArchiveReader(buf));
        }

        public static byte[] Serialize(IExtensible msg)
        {
            ArchiveWriter writer = new ArchiveWriter();
            msg.Serialize(writer);
            return writer.ToArray();
        }
    }
}
