// Stand-in for the game's servers: starts the TCP game server and the web hosts on loopback, in this
// process, with one shared in-memory state.
using System;
using System.IO;

namespace GameServer
{
	public class Server
	{
		public readonly Store Store = new Store();
		private readonly TcpHost m_Tcp;
		private readonly HttpHost m_Http;
		/// <summary>The web hosts (their state kept by role).</summary>
		public readonly Sites Sites;

		private Server(int tcpPort, int httpPort)
		{
			Store.Data = new GameData(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
			Sites = new Sites(Store, Store.Data.Files);
			m_Tcp = new TcpHost(tcpPort, Store);
			try
			{
				m_Http = new HttpHost(httpPort, Sites);
			}
			catch
			{
				m_Tcp.Stop();
				throw;
			}
		}

		public int TcpPort { get { return m_Tcp.Port; } }
		public int HttpPort { get { return m_Http.Port; } }

		/// <summary>Starts both servers on 127.0.0.1 (port 0 takes a free one: see TcpPort, HttpPort); Stop ends them.</summary>
		public static Server Start(int tcpPort = 6677, int httpPort = 80)
		{
			return new Server(tcpPort, httpPort);
		}

		/// <summary>Drops every game connection (the client sees the server go away); roles stay.</summary>
		public void DropConnections()
		{
			m_Tcp.DropAll();
		}

		public void Stop()
		{
			m_Tcp.Stop();
			m_Http.Stop();
		}
	}
}
