// Stand-in for the GCloud SDK's message buffers (ApolloBufferWriter, ApolloBufferReader) that the
// game's GCloud/ApolloBufferBase encodes and decodes with: ints as four bytes, most significant first.
using System.Collections.Generic;

namespace GCloud
{
    public class ApolloBufferWriter
    {
        private readonly List<byte> mData = new List<byte>();

        public void Write(int value)
        {
            mData.Add((byte)(value >> 24));
            mData.Add((byte)(value >> 16));
            mData.Add((byte)(value >> 8));
            mData.Add((byte)value);
        }

        public byte[] GetBufferData()
        {
            return mData.ToArray();
        }
    }

    public class ApolloBufferReader
    {
        private readonly byte[] mData;
        private int mPosition;

        public ApolloBufferReader(byte[] data)
        {
            mData = data;
        }

        /// <summary>
        /// Reads the next int; past the end it throws, as a short buffer is a failed decode.
        /// </summary>
        public void Read(ref int value)
        {
            if (mPosition + 4 > mData.Length)
            {
                throw new System.IndexOutOfRangeException("ApolloBufferReader: no int left to read");
            }
            value = (mData[mPosition] << 24) | (mData[mPosition + 1] << 16) | (mData[mPosition + 2] << 8) | mData[mPosition + 3];
            mPosition += 4;
        }
    }
}
