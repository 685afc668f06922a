// Stand-in for Unity's assets and their loading: textures, sprites, audio clips, materials, text assets, Resources, asset bundles.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 2, height = 2;
		public FilterMode filterMode;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		/// <summary>
		/// Both are empty here, so the texture keeps no pixels. In Unity, ReadPixels copies from
		/// the active render target and Apply uploads the change.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public bool LoadImage(byte[] data)
		{
			// Only a PNG header is read: width and height come from the big-endian IHDR fields and
			// no pixels are decoded. JPEG or any other data gives false, whereas Unity decodes
			// both PNG and JPEG images.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}

		// A PNG of the texture's size with every pixel clear: nothing is drawn here.
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 4], 0, 1 + width * 4);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width, (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 });
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			data.CopyTo(body, 4);
			BigEndian(s, (uint)data.Length);
			s.Write(body, 0, body.Length);
			uint crc = 0xffffffff;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(s, ~crc);
		}
		static void BigEndian(Stream s, uint v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; name = ""; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
		public static RenderTexture active;
		public RenderTextureFormat format;
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip reports a length of one second here, unlike Unity, which gives the clip's
		/// real length.
		/// </summary>
		public float length { get { return 1f; } }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		/// <summary>
		/// Only the _MainTex texture is kept, and SetVector, SetColor and SetFloat store nothing.
		/// So SetColor with _Color does not change color, as it would in Unity.
		/// </summary>
		public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; }
		public void SetVector(string name, Vector4 value) { }
		public void SetColor(string name, Color value) { }
		public void SetFloat(string name, float value) { }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public override string ToString() { return text; }
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Every operation is done as soon as it is made, whereas Unity's operations finish over
		/// later frames.
		/// </summary>
		public bool isDone { get; internal set; } = true;
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation = true;
		public int priority;
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public class AssetBundleManifest : Object
	{
		/// <summary>
		/// No bundle has dependencies here, unlike Unity, which lists them from the manifest.
		/// </summary>
		public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
	}

	// A bundle's assets are found the way Resources.Load finds them (views.txt entries, text files, placeholders).
	public class AssetBundle : Object
	{
		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			return new AssetBundleCreateRequest { assetBundle = new AssetBundle { name = Path.GetFileName(path) } };
		}
		public static AssetBundle LoadFromFile(string path) { return LoadFromFileAsync(path).assetBundle; }
		public Object LoadAsset(string name) { return name == "AssetBundleManifest" ? new AssetBundleManifest { name = name } : Resources.Load(name); }
		public Object LoadAsset(string name, Type type) { return Resources.Load(name, type); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { asset = LoadAsset(name, type) }; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };
		internal static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// views.txt entry (a prefab, or a placeholder of the entry's type), then a text file, then a blank placeholder
		// of the asked asset type named after the path; null when nothing fits, as for a missing resource.
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.Name;
			if (loaded.TryGetValue(key, out Object found) && found) return found;
			found = Views.Load(path, type);
			if (found == null && (type == typeof(Object) || type == typeof(TextAsset)))
				foreach (string extension in textExtensions)
					if (File.Exists(Path.Combine(Folder, path + extension)))
					{
						found = new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(Path.Combine(Folder, path + extension)) };
						break;
					}
			if (found == null && type != typeof(Object) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && type != typeof(TextAsset))
				found = Placeholder(type, Path.GetFileName(path));
			if (found == null) Debug.LogWarning("Resources.Load: nothing at " + path + " (" + type.Name + ")");
			else loaded[key] = found;
			return found;
		}

		internal static Object Placeholder(Type type, string name)
		{
			if (type == typeof(Texture)) type = typeof(Texture2D);
			Object asset = type == typeof(Texture2D) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(type);
			asset.name = name;
			if (asset is Sprite sprite) { sprite.texture = new Texture2D(2, 2) { name = name }; sprite.rect = new Rect(0, 0, 2, 2); }
			return asset;
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type) }; }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		internal static void Forget() { loaded.Clear(); }
	}
}
