// Stand-in for the game's servers: the TCP game server. Frames are the client's own
// [ushort little-endian length of the rest = 2 + body][byte main][byte sub][body].
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtocolBuffer;

namespace GameServer
{
	public class Session
	{
		private readonly TcpClient m_Client;
		private readonly NetworkStream m_Stream;
		private readonly Store m_Store;
		public Role Role;

		public Session(TcpClient client, Store store)
		{
			m_Client = client;
			m_Stream = client.GetStream();
			m_Store = store;
		}

		public void Send(byte main, byte sub, byte[] body)
		{
			byte[] frame = new byte[4 + body.Length];
			frame[0] = (byte)((2 + body.Length) & 0xff);
			frame[1] = (byte)((2 + body.Length) >> 8);
			frame[2] = main;
			frame[3] = sub;
			Array.Copy(body, 0, frame, 4, body.Length);
			try
			{
				lock (m_Stream)
					m_Stream.Write(frame, 0, frame.Length);
			}
			catch (Exception)
			{
				Close();
			}
		}

		public void Send(byte main, byte sub, IExtensible message)
		{
			Send(main, sub, Serializer.Serialize(message));
		}

		public void Send(byte main, byte sub, Packet packet)
		{
			Send(main, sub, packet.ToArray());
		}

		public void Close()
		{
			m_Client.Close();
		}

		public void Run()
		{
			try
			{
				byte[] header = new byte[2];
				while (ReadFull(header))
				{
					int length = header[0] | (header[1] << 8);
					if (length < 2)
						break;
					byte[] rest = new byte[length];
					if (!ReadFull(rest))
						break;
					byte[] body = new byte[length - 2];
					Array.Copy(rest, 2, body, 0, body.Length);
					lock (m_Store)
					{
						try
						{
							Handlers.Dispatch(this, m_Store, rest[0], rest[1], body);
						}
						catch (Exception e)
						{
							Console.Error.WriteLine("server: ({0},{1}) failed: {2}", rest[0], rest[1], e);
						}
					}
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			finally
			{
				lock (m_Store)
				{
					if (Role != null && Role.Session == this)
						Role.Session = null;
				}
				Close();
			}
		}

		private bool ReadFull(byte[] buffer)
		{
			int done = 0;
			while (done < buffer.Length)
			{
				int read = m_Stream.Read(buffer, done, buffer.Length - done);
				if (read <= 0)
					return false;
				done += read;
			}
			return true;
		}
	}

	public class TcpHost
	{
		private readonly TcpListener m_Listener;
		private readonly Store m_Store;
		private readonly List<Session> m_Sessions = new List<Session>();

		public TcpHost(int port, Store store)
		{
			m_Store = store;
			m_Listener = new TcpListener(IPAddress.Loopback, port);
			m_Listener.Start();
			new Thread(Accept) { IsBackground = true, Name = "game server" }.Start();
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = m_Listener.AcceptTcpClient();
					client.NoDelay = true;
					Session session = new Session(client, m_Store);
					lock (m_Sessions)
						m_Sessions.Add(session);
					new Thread(() =>
					{
						session.Run();
						lock (m_Sessions)
							m_Sessions.Remove(session);
					}) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
			catch (InvalidOperationException) { }
		}

		/// <summary>Drops every connection, as a server restart would; the roles stay.</summary>
		public void DropAll()
		{
			lock (m_Sessions)
				foreach (Session session in m_Sessions.ToArray())
					session.Close();
		}

		public int Port
		{
			get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
		}

		public void Stop()
		{
			m_Listener.Stop();
			DropAll();
		}
	}
}
