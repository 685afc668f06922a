// Stand-in for the game's servers: a reply body written field by field with the game's own writing archive
// (fixed widths, little-endian, strings as a ushort byte length and UTF-8). Used for the replies that carry
// lists, which the messages' own Serialize methods cannot write.
using System.Collections.Generic;
using ProtocolBuffer;

namespace GameServer
{
	public class Packet
	{
		private readonly ArchiveWriter m_Writer = new ArchiveWriter();

		public Packet U8(byte value) { m_Writer.DoSomething(ref value); return this; }
		public Packet I8(sbyte value) { m_Writer.DoSomething(ref value); return this; }
		public Packet U16(ushort value) { m_Writer.DoSomething(ref value); return this; }
		public Packet I16(short value) { m_Writer.DoSomething(ref value); return this; }
		public Packet U32(uint value) { m_Writer.DoSomething(ref value); return this; }
		public Packet I32(int value) { m_Writer.DoSomething(ref value); return this; }
		public Packet Str(string value) { m_Writer.DoSomething(ref value); return this; }

		/// <summary>A nested message without lists, written by its own Serialize.</summary>
		public Packet Msg(IExtensible message) { m_Writer.DoSomething(message); return this; }

		/// <summary>A list: the ushort count, then each item.</summary>
		public Packet List<T>(List<T> items, System.Action<Packet, T> writeItem)
		{
			U16((ushort)items.Count);
			foreach (T item in items)
				writeItem(this, item);
			return this;
		}

		public Packet Messages<T>(List<T> items) where T : IExtensible
		{
			return List(items, (p, item) => p.Msg(item));
		}

		public byte[] ToArray()
		{
			return m_Writer.ToArray();
		}
	}
}
