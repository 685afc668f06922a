/*
 * Pulses the object's scale from 1 up to 1.4 and back down in two phases, each run by a repeating
 * invoke that shares one timer.
 */
using UnityEngine;

public class BigScale : MonoBehaviour {
	/// <summary>
	/// 时间
	/// </summary>
	float f_timer=0;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	}

	public void StartBig()
	{
		f_timer=0;
		InvokeRepeating("Biging",0.0f,0.02f);
		CancelInvoke("Smalling");

	}

	private void Biging()
	{
		// Each 0.02-second tick adds 0.1, so a phase takes about ten ticks (about 0.2 s); Lerp
		// clamps anything past 1, and z is held at 0.
		f_timer+=0.1f;
		transform.localScale=new Vector3(Mathf.Lerp(1f,1.4f,f_timer),Mathf.Lerp(1f,1.4f,f_timer),0f);
		if (f_timer>=1) 
		{
			CancelInvoke("Biging");
			StartSmall();
		}
	}

	private void StartSmall()
	{
		f_timer=0;
		InvokeRepeating("Smalling",0.0f,0.02f);
	}
	private void Smalling()
	{
		f_timer+=0.1f;
		transform.localScale=new Vector3(Mathf.Lerp(1.4f,1.0f,f_timer),Mathf.Lerp(1.4f,1.0f,f_timer),0f);
		if (f_timer>=1) 
		{
			CancelInvoke("Smalling");
		}
	}




}
