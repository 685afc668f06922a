// Stand-in for the game's servers: a minimal HTTP/1.1 server on loopback for the game's web hosts; each
// request is handed to the handler set of its Host header (Sites).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public class Request
	{
		public string Method;
		/// <summary>Host header without the port, lower case.</summary>
		public string Host;
		/// <summary>The Host header as sent (with a port if any).</summary>
		public string HostHeader;
		/// <summary>Decoded path without the query, starting with '/'.</summary>
		public string Path;
		public Dictionary<string, string> Query = new Dictionary<string, string>();
		public Dictionary<string, string> Form = new Dictionary<string, string>();

		/// <summary>A query or form field, "" when absent.</summary>
		public string this[string name]
		{
			get
			{
				string value;
				if (Form.TryGetValue(name, out value) || Query.TryGetValue(name, out value))
					return value;
				return string.Empty;
			}
		}
	}

	public class Response
	{
		public int Status = 200;
		public string ContentType = "text/plain; charset=utf-8";
		public byte[] Body = new byte[0];

		public static Response Text(string text)
		{
			return new Response { Body = Encoding.UTF8.GetBytes(text) };
		}

		public static Response Json(string json)
		{
			return new Response { ContentType = "application/json; charset=utf-8", Body = Encoding.UTF8.GetBytes(json) };
		}

		public static Response NotFound()
		{
			return new Response { Status = 404, Body = Encoding.UTF8.GetBytes("not found") };
		}
	}

	public class HttpHost
	{
		private readonly TcpListener m_Listener;
		private readonly Sites m_Sites;
		private readonly List<TcpClient> m_Clients = new List<TcpClient>();

		public HttpHost(int port, Sites sites)
		{
			m_Sites = sites;
			m_Listener = new TcpListener(IPAddress.Loopback, port);
			m_Listener.Start();
			new Thread(Accept) { IsBackground = true, Name = "http server" }.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
		}

		/// <summary>Stops listening and closes the kept-alive connections, so no request reaches the old state.</summary>
		public void Stop()
		{
			m_Listener.Stop();
			lock (m_Clients)
				foreach (TcpClient client in m_Clients)
					client.Close();
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = m_Listener.AcceptTcpClient();
					lock (m_Clients)
						m_Clients.Add(client);
					new Thread(() =>
					{
						Serve(client);
						lock (m_Clients)
							m_Clients.Remove(client);
					}) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
			catch (InvalidOperationException) { }
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					Stream stream = new BufferedStream(client.GetStream());
					bool keepAlive = true;
					while (keepAlive)
					{
						Request request = ReadRequest(stream, out keepAlive);
						if (request == null)
							return;
						Response response;
						try
						{
							response = m_Sites.Handle(request);
						}
						catch (Exception e)
						{
							Console.Error.WriteLine("server: {0} {1}{2} failed: {3}", request.Method, request.Host, request.Path, e);
							response = new Response { Status = 500, Body = Encoding.UTF8.GetBytes(e.Message) };
						}
						string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: {4}\r\n\r\n",
							response.Status, response.Status == 200 ? "OK" : "Error", response.ContentType, response.Body.Length,
							keepAlive ? "keep-alive" : "close");
						byte[] headBytes = Encoding.ASCII.GetBytes(head);
						stream.Write(headBytes, 0, headBytes.Length);
						if (request.Method != "HEAD")
							stream.Write(response.Body, 0, response.Body.Length);
						stream.Flush();
					}
				}
				catch (IOException) { }
				catch (ObjectDisposedException) { }
			}
		}

		private static Request ReadRequest(Stream stream, out bool keepAlive)
		{
			keepAlive = false;
			string first = ReadLine(stream);
			if (string.IsNullOrEmpty(first))
				return null;
			string[] parts = first.Split(' ');
			if (parts.Length < 2)
				return null;
			Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			string line;
			while (!string.IsNullOrEmpty(line = ReadLine(stream)))
			{
				int colon = line.IndexOf(':');
				if (colon > 0)
					headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
			}
			string value;
			keepAlive = !(headers.TryGetValue("Connection", out value) && value.Equals("close", StringComparison.OrdinalIgnoreCase))
				&& parts.Length > 2 && parts[2] == "HTTP/1.1";

			byte[] body = new byte[0];
			if (headers.TryGetValue("Content-Length", out value))
				body = ReadExactly(stream, int.Parse(value));
			else if (headers.TryGetValue("Transfer-Encoding", out value) && value.Contains("chunked"))
				body = ReadChunked(stream);

			Request request = new Request { Method = parts[0].ToUpperInvariant() };
			string target = parts[1];
			if (target.StartsWith("http://"))
			{
				int slash = target.IndexOf('/', 7);
				headers["Host"] = slash < 0 ? target.Substring(7) : target.Substring(7, slash - 7);
				target = slash < 0 ? "/" : target.Substring(slash);
			}
			headers.TryGetValue("Host", out request.HostHeader);
			request.HostHeader = request.HostHeader ?? "localhost";
			request.Host = request.HostHeader.Split(':')[0].ToLowerInvariant();
			int question = target.IndexOf('?');
			request.Path = Uri.UnescapeDataString(question < 0 ? target : target.Substring(0, question));
			if (question >= 0)
				ParseUrlEncoded(target.Substring(question + 1), request.Query);

			string contentType;
			headers.TryGetValue("Content-Type", out contentType);
			contentType = contentType ?? string.Empty;
			if (contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
				ParseMultipart(body, contentType, request.Form);
			else if (body.Length > 0)
				ParseUrlEncoded(Encoding.UTF8.GetString(body), request.Form);
			return request;
		}

		private static string ReadLine(Stream stream)
		{
			StringBuilder line = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				if (b == '\n')
					return line.ToString().TrimEnd('\r');
				line.Append((char)b);
			}
			return line.Length == 0 ? null : line.ToString();
		}

		private static byte[] ReadExactly(Stream stream, int count)
		{
			byte[] buffer = new byte[count];
			int done = 0;
			while (done < count)
			{
				int read = stream.Read(buffer, done, count - done);
				if (read <= 0)
					throw new IOException("connection closed");
				done += read;
			}
			return buffer;
		}

		private static byte[] ReadChunked(Stream stream)
		{
			MemoryStream body = new MemoryStream();
			while (true)
			{
				int size = Convert.ToInt32(ReadLine(stream).Split(';')[0].Trim(), 16);
				if (size == 0)
				{
					while (!string.IsNullOrEmpty(ReadLine(stream))) { }
					return body.ToArray();
				}
				byte[] chunk = ReadExactly(stream, size);
				body.Write(chunk, 0, size);
				ReadLine(stream);
			}
		}

		private static void ParseUrlEncoded(string text, Dictionary<string, string> into)
		{
			foreach (string pair in text.Split('&'))
			{
				if (pair.Length == 0)
					continue;
				int equals = pair.IndexOf('=');
				string name = equals < 0 ? pair : pair.Substring(0, equals);
				string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
				into[Uri.UnescapeDataString(name.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
			}
		}

		private static void ParseMultipart(byte[] body, string contentType, Dictionary<string, string> into)
		{
			int at = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			if (at < 0)
				return;
			string boundary = "--" + contentType.Substring(at + 9).Trim('"', ' ');
			string text = Encoding.UTF8.GetString(body);
			foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None))
			{
				int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				if (split < 0)
					continue;
				string head = part.Substring(0, split);
				int nameAt = head.IndexOf(" name=", StringComparison.Ordinal);
				if (nameAt < 0)
					continue;
				string name = head.Substring(nameAt + 6).Split(';', '\r', '\n')[0].Trim().Trim('"');
				string value = part.Substring(split + 4);
				if (value.EndsWith("\r\n"))
					value = value.Substring(0, value.Length - 2);
				into[name] = value;
			}
		}
	}
}
