/*
 * Wraps a native iOS call for signal strength, and reads the battery level as a rounded 0 to 100
 * percentage, returning 100 if reading it throws.
 */
using UnityEngine;

public static class IOSPluginBridge  {

	[System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "getSignalStrengthC")]
	static extern private int getSignalStrengthC();
	public static int getSignalStrength()
	{
		return getSignalStrengthC ();
	}
	
	public static int GetbatteryLevelC()
	{
		try{
			float s = SystemInfo.batteryLevel*100;
			return Mathf.RoundToInt(s);

		}
		catch (System.Exception ex) {
			Debug.Log("Failed to read battery power; "+ex.Message);
		}
		return 100;
	}
}
