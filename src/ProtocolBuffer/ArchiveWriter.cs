/*
 * Serializes IExtensible messages into a growing memory buffer. Each message's Serialize calls
 * DoSomething once per field, and the writer appends the bytes in that order. ToArray returns
 * every byte written so far. The same Serialize method drives ArchiveReader, so the field order
 * matches on both sides.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace ProtocolBuffer
{
    /// <summary>
    /// Writes fields in call order: fixed widths, little-endian, strings as a ushort byte length
    /// and UTF-8 (null is written as ""). A list is written by its caller as a ushort count, then
    /// the items.
    /// </summary>
    public class ArchiveWriter : IArchive
    {
        private readonly MemoryStream m_Stream = new MemoryStream();

        /// <summary>
        /// Supports byte, sbyte, short, ushort, int, uint and string; any other T throws
        /// NotSupportedException before anything is written.
        /// </summary>
        public void DoSomething<T>(ref T value)
        {
            // Scratch space for one value; the two-byte types write only its first half.
            Span<byte> bytes = stackalloc byte[4];
            // Boxing lets the generic value be cast to its concrete type in each branch.
            object field = value;
            if (typeof(T) == typeof(byte))
                m_Stream.WriteByte((byte)field);
            else if (typeof(T) == typeof(sbyte))
                m_Stream.WriteByte((byte)(sbyte)field);
            else if (typeof(T) == typeof(short))
            {
                BinaryPrimitives.WriteInt16LittleEndian(bytes, (short)field);
                m_Stream.Write(bytes.Slice(0, 2));
            }
            else if (typeof(T) == typeof(ushort))
            {
                BinaryPrimitives.WriteUInt16LittleEndian(bytes, (ushort)field);
                m_Stream.Write(bytes.Slice(0, 2));
            }
            else if (typeof(T) == typeof(int))
            {
                BinaryPrimitives.WriteInt32LittleEndian(bytes, (int)field);
                m_Stream.Write(bytes);
            }
            else if (typeof(T) == typeof(uint))
            {
                BinaryPrimitives.WriteUInt32LittleEndian(bytes, (uint)field);
                m_Stream.Write(bytes);
            }
            else if (typeof(T) == typeof(string))
            {
                byte[] text = Encoding.UTF8.GetBytes((string)field ?? string.Empty);
                // A string longer than 65535 UTF-8 bytes throws OverflowException here, before any
                // of it is written.
                BinaryPrimitives.WriteUInt16LittleEndian(bytes, checked((ushort)text.Length));
                m_Stream.Write(bytes.Slice(0, 2));
                m_Stream.Write(text, 0, text.Length);
            }
            else
                throw new NotSupportedException("ProtocolBuffer cannot write a field of type " + typeof(T));
        }

        public void DoSomething(IExtensible child)
        {
            child.Serialize(this);
        }

        public byte[] ToArray()
        {
            return m_Stream.ToArray();
        }
    }
}
