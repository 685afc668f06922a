/*
 * Pulses a frame's scale from 1 to 1.1 wide and 1.2 tall and back. Each half takes about 34 ticks
 * of 0.02 s, and it repeats until CancalAni is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideTipFrameAni : MonoBehaviour 
{
	public Image _frameImg;

	private float f_timer;
	private sbyte sby_step;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void StartAni()
	{
		f_timer = 0;
		sby_step = 1;
		InvokeRepeating("Ani",0, 0.02f);
	}

	private void Ani()
	{
		f_timer+=0.03f;
		if(sby_step == 1)
		{
			transform.localScale = new Vector3(Mathf.Lerp(1,1.1f,f_timer), Mathf.Lerp(1,1.2f,f_timer), 0);
		}
		else
		{
			transform.localScale = new Vector3(Mathf.Lerp(1.1f,1,f_timer), Mathf.Lerp(1.2f,1,f_timer), 0);
		}
		if(f_timer>=1)
		{
			f_timer = 0;
			sby_step*=-1;
		}
	}

	public void CancalAni()
	{
		CancelInvoke("Ani");
	}
}
