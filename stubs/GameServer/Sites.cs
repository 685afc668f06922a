// Stand-in for the game's servers: the web hosts the game calls, one handler set per Host header: the sms
// and register pages, the game's JSON API (envelope {"code":0,"data":...}, "message" on errors) and the
// file hosts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace GameServer
{
	public partial class Sites
	{
		private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		private readonly Store m_Store;
		private readonly string m_Files;

		/// <param name="files">The folder the file hosts serve: the game's SyncFolder, which holds them.</param>
		public Sites(Store store, string files)
		{
			m_Store = store;
			m_Files = files;
		}

		public Response Handle(Request request)
		{
			lock (m_Store)
			{
				switch (request.Host)
				{
					case "www.studio.example":
						return Sms(request);
					case "s2.studio.example":
						return GameApi(request);
					case "api.studio.example":
						return WebApi(request);
					case "subscribe.s6.studio.example":
						return Subscribe(request);
					default:
						return File(request);
				}
			}
		}

		public static Response Ok(object data)
		{
			return Response.Json(JsonSerializer.Serialize(new { code = 0, data = data }, JsonOptions));
		}

		public static Response Error(int code, string message)
		{
			return Response.Json(JsonSerializer.Serialize(new { code = code, message = message }, JsonOptions));
		}

		private Response File(Request request)
		{
			string relative = request.Path.TrimStart('/');
			if (relative.Length == 0 || relative.Contains(".."))
				return Response.NotFound();
			string path = Path.Combine(m_Files, relative);
			if (relative.StartsWith("mymovie/") && relative.EndsWith(".o"))
				return MovieArchive(relative.Substring(8, relative.Length - 10));
			if (relative.StartsWith("myphoto/") && relative.EndsWith(".o"))
				return PhotoArchive(relative.Substring(8, relative.Length - 10));
			if (!System.IO.File.Exists(path))
				return Response.NotFound();
			Response response = new Response { Body = System.IO.File.ReadAllBytes(path) };
			if (path.EndsWith(".json"))
				response.ContentType = "application/json; charset=utf-8";
			else if (!path.EndsWith(".txt"))
				response.ContentType = "application/octet-stream";
			return response;
		}

		// cdn: mymovie/{girl}_{m}.o, a zip archive of a day's movies (main, and yes/no on a choice day) as the
		// client unpacks them into its SyncFolder; the movies are blank placeholders named in the movie tables.
		private Response MovieArchive(string name)
		{
			MemoryStream archive = new MemoryStream();
			HashSet<string> videos = new HashSet<string>();
			string girl = name.Split('_')[0];
			foreach (string[] row in m_Store.Data.Table("movie" + girl))
				foreach (string column in new[] { row[4], row[6], row[8] })
					foreach (System.Text.RegularExpressions.Match video in System.Text.RegularExpressions.Regex.Matches(column, "\"(" + System.Text.RegularExpressions.Regex.Escape(name) + "_[^\"]*)\""))
						videos.Add(video.Groups[1].Value);
			// The videos of the girl's memory album (its memories and treasured videos).
			JsonElement album = m_Store.Data.Json(Path.Combine("GirlMemory", "sc_" + girl + ".json"));
			if (album.ValueKind == JsonValueKind.Object)
				foreach (string kind in new[] { "hy", "zc" })
					foreach (JsonElement item in album.GetProperty(kind).EnumerateArray())
						if ((girl + "_" + item.GetProperty("resource").GetString()).StartsWith(name + "_"))
							videos.Add(girl + "_" + item.GetProperty("resource").GetString());
			// The video a street girl sent to the phone.
			if (System.Linq.Enumerable.Contains(PhoneVideos(), name))
				videos.Add(name);
			// The merchandise page's video (UIPeripheryPage's VideoButton).
			if (name == "xiameixiezhenshipin")
				videos.Add(name);
			using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(archive, System.IO.Compression.ZipArchiveMode.Create, true))
				foreach (string video in videos)
					zip.CreateEntry("Memory/Resource/Movie/" + video + ".mp4");
			return videos.Count == 0 ? Response.NotFound() : new Response { Body = archive.ToArray(), ContentType = "application/octet-stream" };
		}

		// cdn: myphoto/{photo}.o, a zip archive of a photo of a girl's album (GirlMemory "xz", named by its icon
		// without the last '_' part) as the client unpacks it into its SyncFolder; the picture is a blank placeholder.
		private Response PhotoArchive(string name)
		{
			foreach (string album in Directory.GetFiles(Path.Combine(m_Store.Data.Files, "GirlMemory"), "sc_*.json"))
				foreach (JsonElement photo in m_Store.Data.Json(Path.Combine("GirlMemory", Path.GetFileName(album))).GetProperty("xz").EnumerateArray())
					if (photo.GetProperty("icon").GetString().StartsWith(name + "_"))
					{
						MemoryStream archive = new MemoryStream();
						using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(archive, System.IO.Compression.ZipArchiveMode.Create, true))
							zip.CreateEntry("Memory/Resource/XieZhen/" + name + ".jpg");
						return new Response { Body = archive.ToArray(), ContentType = "application/octet-stream" };
					}
			return Response.NotFound();
		}

		// www.studio.example/platform_heart_en/sms/: replies "1" done, "0" wrong code, "-1" number taken,
		// "-2" visitor already bound.
		private Response Sms(Request request)
		{
			string page = request.Path.Substring(request.Path.LastIndexOf('/') + 1);
			string mobile = request["mobile"];
			if (page == "pollcode.php")
			{
				if (mobile.Length == 0)
					return Response.Text("0");
				string code = m_Store.Random.Next(100000, 1000000).ToString();
				m_Store.SmsCodes[mobile] = code;
				// The stand-in's text message.
				Console.Error.WriteLine("server: sms to +{0} {1}: your code is {2}", request["nationcode"], mobile, code);
				return Response.Text("1");
			}
			if (page != "register.php" && page != "password.php")
				return Response.NotFound();
			string sent;
			if (mobile.Length == 0 || !m_Store.SmsCodes.TryGetValue(mobile, out sent) || sent != request["code"])
				return Response.Text("0");
			Account account;
			m_Store.Accounts.TryGetValue(mobile, out account);
			if (page == "password.php")
			{
				if (account == null)
					return Response.Text("0");
				account.Password = request["password"];
				m_Store.SmsCodes.Remove(mobile);
				return Response.Text("1");
			}
			if (account != null)
				return Response.Text("-1");
			Role role = null;
			if (request["type"] != "0")
			{
				// Register with (1) or bind (2) this device's visitor role: the client logs every visitor in under the
				// channel "internal" (LoginCtr, LoginButton), whatever the device's channel code, with mac as its uid.
				string visitor = "internal:" + request["mac"];
				m_Store.Visitors.TryGetValue(visitor, out role);
				foreach (Account other in m_Store.Accounts.Values)
					if (role != null && other.Role == role)
						return Response.Text("-2");
				if (role == null)
				{
					role = m_Store.NewRole();
					m_Store.Visitors[visitor] = role;
				}
			}
			m_Store.Accounts[mobile] = new Account { Mobile = mobile, Password = request["password"], Role = role ?? m_Store.NewRole() };
			m_Store.SmsCodes.Remove(mobile);
			return Response.Text("1");
		}

		/// <summary>The role a signed request belongs to (uid and the encrypt of its login), or null.</summary>
		private Role Signed(Request request)
		{
			uint uid;
			Role role;
			if (uint.TryParse(request.Query.GetValueOrDefault("uid"), out uid) && m_Store.Roles.TryGetValue(uid, out role)
				&& role.Encrypt == request.Query.GetValueOrDefault("encrypt"))
				return role;
			return null;
		}

		// s2.studio.example: the game's JSON API.
		private Response GameApi(Request request)
		{
			string path = request.Path.Trim('/');
			if (path == "current_time")
				return Ok(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			if (path == "current_version_Android")
				return Ok(new { Version = "1.1.10.0", BundleVersionCode = (int)Handlers.MinimumVersion, updateAddress = "market://details?id=studio.example" });
			if (path == "user/serverid")
			{
				// 1 while the game server holds a session for this uid, 0 once it was lost.
				uint uid;
				Role role;
				bool online = uint.TryParse(request["uid"], out uid) && m_Store.Roles.TryGetValue(uid, out role) && role.Session != null;
				return Ok(online ? 1 : 0);
			}
			Role signed = Signed(request);
			if (signed == null)
				return Error(418, "请重新登录");
			return SignedApi(request, signed, path);
		}
	}
}
