// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient, file reads for file://, plain paths and jar:file://...!/assets/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
	}

	// The request runs on a worker thread, so isDone turns true without frames (a caller may spin on it).
	public class WWW : CustomYieldInstruction, IDisposable
	{
		// No proxy: the game's server names resolve to this machine.
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		byte[] data;
		string failure;
		Texture2D textureField;

		public string url { get; private set; }
		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields)) { }
		public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData)) { }
		WWW(string url, HttpContent post)
		{
			this.url = url;
			task = Task.Run(() => Fetch(post));
		}

		async Task Fetch(HttpContent post)
		{
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://"))
				{
					using (HttpResponseMessage response = post == null ? await client.GetAsync(url) : await client.PostAsync(url, post))
					{
						data = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				else data = File.ReadAllBytes(LocalPath(url));
			}
			catch (Exception e)
			{
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
				data = data ?? new byte[0];
			}
		}

		internal static string LocalPath(string url)
		{
			int assets = url.IndexOf("!/assets/", StringComparison.Ordinal);
			if (url.StartsWith("jar:") && assets >= 0) return Path.Combine(Application.streamingAssetsPath, url.Substring(assets + "!/assets/".Length));
			if (url.StartsWith("file://")) url = url.Substring("file://".Length);
			while (url.StartsWith("//")) url = url.Substring(1);
			return Uri.UnescapeDataString(url);
		}

		public bool isDone { get { return task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				if (textureField == null)
				{
					textureField = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(url) };
					textureField.LoadImage(bytes);
				}
				return textureField;
			}
		}
		public AudioClip GetAudioClip() { return new AudioClip { name = Path.GetFileNameWithoutExtension(url) }; }
		public AudioClip GetAudioClip(bool threeD) { return GetAudioClip(); }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(); }
		public void Dispose() { }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
	}
}
