using System;
using System.Buffers.Binary;
using System.Text;

namespace ProtocolBuffer
{
    /// <summary>
    /// Reads fields from a buffer: fixed widths, little-endian, strings as a ushort byte length
    /// and UTF-8. Once the data runs short, that field and every later one keep their values;
    /// bytes left over at the end are ignored.
    /// </summary>
    public class ArchiveReader : IArchive
    {
        private readonly byte[] m_Buffer;
        private int m_Position;

        public ArchiveReader(byte[] buffer)
        {
            m_Buffer = buffer ?? new byte[0];
        }

        public void DoSomething<T>(ref T value)
        {
            object result;
            if (typeof(T) == typeof(byte))
                result = Take(1) ? (object)m_Buffer[m_Position - 1] : null;
            else if (typeof(T) == typeof(sbyte))
                result = Take(1) ? (object)(sbyte)m_Buffer[m_Position - 1] : null;
            else if (typeof(T) == typeof(short))
                result = Take(2) ? (object)BinaryPrimitives.ReadInt16LittleEndian(m_Buffer.AsSpan(m_Position - 2)) : null;
            else if (typeof(T) == typeof(ushort))
                result = Take(2) ? (object)BinaryPrimitives.ReadUInt16LittleEndian(m_Buffer.AsSpan(m_Position - 2)) : null;
            else if (typeof(T) == typeof(int))
                result = Take(4) ? (object)BinaryPrimitives.ReadInt32LittleEndian(m_Buffer.AsSpan(m_Position - 4)) : null;
            else if (typeof(T) == typeof(uint))
                result = Take(4) ? (object)BinaryPrimitives.ReadUInt32LittleEndian(m_Buffer.AsSpan(m_Position - 4)) : null;
            else if (typeof(T) == typeof(string))
                result = ReadString();
            else
                throw new NotSupportedException("ProtocolBuffer cannot read a field of type " + typeof(T));
            if (result != null)
                value = (T)result;
        }

        public void DoSomething(IExtensible child)
        {
            child.Serialize(this);
        }

        private string ReadString()
        {
            int start = m_Position;
            if (!Take(2))
                return null;
            int length = BinaryPrimitives.ReadUInt16LittleEndian(m_Buffer.AsSpan(start));
            if (!Take(length))
                return null;
            return Encoding.UTF8.GetString(m_Buffer, start + 2, length);
        }

        /// <summary>
        /// Advances past the next count bytes; when fewer are left, moves to the end and returns false.
        /// </summary>
        private bool Take(int count)
        {
            if (m_Buffer.Length - m_Position < count)
            {
                m_Position = m_Buffer.Length;
                return false;
            }
            m_Position += count;
            return true;
        }
    }
}
