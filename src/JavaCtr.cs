/*
 * An Android bridge. In Start it gets the current Unity activity, and then passes login, login
 * listener, recharge and Extend calls to Java methods by name. Each call returns without action if
 * the activity was not obtained.
 */
using UnityEngine;

public class JavaCtr : MonoBehaviour {
	public AndroidJavaObject ajo;
	/// <summary>
	/// Set in Start, so Instance is null before this component starts.
	/// </summary>
	private static JavaCtr _instance;
	// Use this for initialization
	void Start () {
		_instance = this;
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		ajo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public void LoginListener()
	{
		if(null == ajo)
		{
			return;
		}
		ajo.Call("setLoginListener");
	}

	public void Login()
	{
		if(null == ajo)
		{
			return;
		}
		ajo.Call("doLogin");
	}

	public void Charge(string itemName, int price, int Count, string ActName)
	{
		if(null == ajo)
		{
			return;
		}
        // Arguments must match the order and types of the Java method's parameters.
        ajo.Call("recharge", itemName, price, Count, ActName);
	}

	public void Extend(string data)
	{
		if(null == ajo)
		{
			return;
		}
		ajo.Call("Extend", data);
	}
	
	public static JavaCtr Instance
	{
		get
		{
			return _instance;
		}
	}
}
