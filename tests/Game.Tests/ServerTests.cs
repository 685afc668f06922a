/*
 * Tests the server's phone login. A phone number is registered over the HTTP SMS pages, using the
 * code read from the server's store, and then logged in over raw TCP frames with a wrong and the
 * right password. The server is stopped in finally, even if an assertion fails.
 */
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using GameServer;
using ProtocolBuffer;
using ProtoLogin;
using Xunit;

public class ServerTests
{
	// A phone login is refused with type 0 ("密码错误") for a wrong password and accepted for the registered one.
	[Fact]
	public void PhoneLoginChecksThePassword()
	{
		Server server = Server.Start(0, 0);
		try
		{
			Sms(server, "pollcode.php", "nationcode=886&mobile=0911222333");
			// The registration must use the code the store issued after the pollcode request, so
			// that request comes first.
			Assert.Equal("1", Sms(server, "register.php", "type=0&mobile=0911222333&password=abc123&code=" + server.Store.SmsCode("0911222333")));
			Assert.Equal(0, Login(server, "abc124"));
			Assert.Equal(1, Login(server, "abc123"));
		}
		finally
		{
			server.Stop();
		}
	}

	private static string Sms(Server server, string page, string form)
	{
		using (HttpClient http = new HttpClient())
		{
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1:" + server.HttpPort + "/platform_heart_en/sms/" + page);
			// The request goes to the loopback address but carries this Host header.
			request.Headers.Host = "www.studio.example";
			request.Content = new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");
			return http.Send(request).Content.ReadAsStringAsync().Result;
		}
	}

	private static byte Login(Server server, string password)
	{
		using (TcpClient client = new TcpClient("127.0.0.1", server.TcpPort))
		{
			byte[] body = Serializer.Serialize(new CTS_Login { channel = "official", channel_uid = "0911222333", version = 29, password = password });
			BinaryWriter writer = new BinaryWriter(client.GetStream());
			// The length counts the two command bytes plus the body, so a 20-byte body is sent
			// with length 22, little-endian as BinaryWriter writes it.
			writer.Write((ushort)(body.Length + 2));
			writer.Write(new byte[] { 2, 1 });
			writer.Write(body);
			BinaryReader reader = new BinaryReader(client.GetStream());
			byte[] frame = reader.ReadBytes(reader.ReadUInt16());
			STC_Login reply = new STC_Login();
			// The first two bytes of the reply are its command bytes; only the rest is the
			// message.
			Serializer.Deserialize(reply, frame[2..]);
			return reply.type;
		}
	}
}
