// Stand-in for Unity's AndroidJavaClass / AndroidJavaObject, the bridge to the device's Java side.
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	// getChannelCode answers the setting ENGINE_CHANNEL (default "internal"); getMacAddress answers the way the Java side does,
	// with a message CallBackMacAddress(mac) to the objects whose scripts receive it; other calls answer their type's plain value.
	public class AndroidJavaObject : IDisposable
	{
		public string className { get; private set; }
		/// <summary>
		/// Only the class name is kept; unlike Unity, no Java object is created.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "getChannelCode")
			{
				string channel = Environment.GetEnvironmentVariable("ENGINE_CHANNEL");
				return (T)(object)(string.IsNullOrEmpty(channel) ? "internal" : channel);
			}
			if (methodName == "getMacAddress")
			{
				string mac = MacAddress();
				Frames.mainThread.Enqueue(() =>
				{
					foreach (GameObject go in Frames.AllActive())
						foreach (Component c in go.components.ToArray())
							if (c is MonoBehaviour && Messages.Find(c.GetType(), "CallBackMacAddress") != null) Messages.Call(c, "CallBackMacAddress", mac);
				});
			}
			return Plain<T>();
		}
		/// <summary>
		/// Unlike Unity, static calls and field reads reach no Java code; they return a plain
		/// value.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args) { return Plain<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) { return Plain<T>(); }
		public T Get<T>(string fieldName) { return Plain<T>(); }
		/// <summary>
		/// Unlike Unity, this frees no Java reference.
		/// </summary>
		public void Dispose() { }

		T Plain<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className);
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}

		static string MacAddress()
		{
			string setting = Environment.GetEnvironmentVariable("ENGINE_MAC_ADDRESS");
			if (setting != null) return setting;
			NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
				.FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6);
			return nic == null ? "" : string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
