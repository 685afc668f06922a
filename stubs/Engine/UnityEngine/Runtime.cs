// Stand-in for Unity's runtime statics: Time, Application, Screen, Input, Debug, PlayerPrefs, SystemInfo, Physics and their enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Only the fixed-step clock, files and typed clicks do real work here. Unlike Unity, the
	/// platform, screen and device values are fixed, axes, buttons and touches give nothing, Debug
	/// sends every level to standard error, Raycast ignores geometry and Blit copies nothing.
	/// </summary>
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape = 27, Return = 13, Space = 32 }
	public enum TextureFormat { ARGB32 = 5, RGBA32 = 4, RGB24 = 3 }
	public enum RenderTextureFormat { ARGB32 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Time
	{
		// Game time: each frame is 1/45 of a second, scaled by timeScale; nothing here reads the wall clock.
		public static float timeScale = 1f;
		static double scaled, unscaled;
		public static int frameCount { get; private set; }
		public static float time { get { return (float)scaled; } }
		public static float unscaledTime { get { return (float)unscaled; } }
		/// <summary>
		/// Unity measures deltaTime from the real frame time. Here it is always timeScale /
		/// FramesPerSecond, and time moves only when Advance is called.
		/// </summary>
		public static float deltaTime { get { return timeScale / Frames.FramesPerSecond; } }
		public static float unscaledDeltaTime { get { return 1f / Frames.FramesPerSecond; } }
		/// <summary>
		/// Unity reads the wall clock for this, and timeSinceLevelLoad restarts on each scene load;
		/// here both just mirror the frame-stepped clocks.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time; } }
		public static float fixedDeltaTime = 0.02f;
		internal static void Advance()
		{
			frameCount++;
			scaled += (double)timeScale / Frames.FramesPerSecond;
			unscaled += 1.0 / Frames.FramesPerSecond;
		}
		internal static void Reset() { frameCount = 0; scaled = 0; unscaled = 0; timeScale = 1f; }
	}

	public static class Application
	{
		static string persistent;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static string version = "1.0.0";
		public static int targetFrameRate = Frames.FramesPerSecond;
		public static bool runInBackground;
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string dataPath { get { return streamingAssetsPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		// The device's writable folder: the setting ENGINE_DATA_PATH, else userdata/ beside the program.
		public static string persistentDataPath
		{
			get
			{
				if (persistent == null)
				{
					string dir = Environment.GetEnvironmentVariable("ENGINE_DATA_PATH");
					persistent = Path.GetFullPath(string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "userdata") : dir).TrimEnd('/');
					Directory.CreateDirectory(persistent);
				}
				return persistent;
			}
		}
		internal static void ResetPaths() { persistent = null; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Player.quitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 320; } }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	// Typed clicks press the mouse on the next frame and release it on the one after; a typed key is down on the next frame.
	public static class Input
	{
		internal static int downFrame = -1, upFrame = -1, keyFrame = -1;
		internal static KeyCode key;
		internal static GameObject pressed;
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == downFrame; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == upFrame; }
		public static bool GetMouseButton(int button) { return button == 0 && Time.frameCount >= downFrame && Time.frameCount < upFrame; }
		public static bool GetKeyDown(KeyCode key) { return key == Input.key && Time.frameCount == keyFrame; }
		public static bool GetButtonDown(string buttonName) { return false; }
		/// <summary>
		/// Unity returns the axis's current value; this stub always returns 0.
		/// </summary>
		public static float GetAxis(string axisName) { return 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message); }
		/// <summary>
		/// The context object is ignored, and unlike Unity no log type is attached to the written
		/// line.
		/// </summary>
		public static void Log(object message, Object context) { Write(message); }
		public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args)); }
		public static void LogWarning(object message) { Write(message); }
		public static void LogWarning(object message, Object context) { Write(message); }
		public static void LogWarningFormat(string format, params object[] args) { Write(string.Format(format, args)); }
		public static void LogError(object message) { Write(message); }
		public static void LogError(object message, Object context) { Write(message); }
		public static void LogErrorFormat(string format, params object[] args) { Write(string.Format(format, args)); }
		public static void LogException(Exception exception) { Write(exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		static void Write(object message) { Console.Error.WriteLine(message); }
	}

	// Saved as JSON in playerprefs.json under Application.persistentDataPath, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}
		internal static void Forget() { values = null; }
		static string Get(string key, string kind) { return Values.TryGetValue(key, out string v) && v.StartsWith(kind) ? v.Substring(2) : null; }
		static void Set(string key, string kind, string value) { Values[key] = kind + value; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key, "f:"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "s:") ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, "i:", value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, "f:", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:", value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}

	public static class SystemInfo
	{
		// A device id kept in the data folder, made once like a device's.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "device-id");
				if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file).Trim();
			}
		}
		public static float batteryLevel { get { return 1f; } }
		public static string deviceModel { get { return "Android"; } }
		public static string operatingSystem { get { return "Android OS"; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		// A ray hits the collider of the object a typed click pressed, while it is active.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			// Unity casts the ray through the scene's colliders. This stub ignores the ray and
			// maxDistance and reports only the pressed object's collider.
			hitInfo = new RaycastHit { hit = Input.pressed && Input.pressed.activeInHierarchy ? Input.pressed.GetComponent<Collider>() : null };
			return hitInfo.hit;
		}
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class Graphics
	{
		/// <summary>
		/// Both overloads are empty, unlike Unity's Blit, which copies the source into dest.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}
}
