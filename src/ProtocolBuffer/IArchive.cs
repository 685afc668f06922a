namespace ProtocolBuffer
{
    /// <summary>
    /// Reads a field into, or writes it from, the given variable. Supported field types: byte,
    /// sbyte, short, ushort, int, uint and string.
    /// </summary>
    public interface IArchive
    {
        void DoSomething<T>(ref T value);

        /// <summary>
        /// A nested message, inline with no length: fills or writes the existing instance.
        /// </summary>
        void DoSomething(IExtensible child);
    }
}
