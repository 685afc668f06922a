/*
 * Selection frame pulse: while enabled, Update scales the image up and down between 1 and 1.05,
 * one second each way.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothSelFrameShine : MonoBehaviour {

	public Image SelefImg;

	private float f_timer;
	private byte by_step;
	private bool b_isScale;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	    ScaleImg();

	}


	public void StartScale()
	{
		b_isScale=true;
	}

	/// <summary>
	/// f_timer runs from 0 to 1 for each half of the pulse; at 1 the direction flips and the timer
	/// resets. StopScale only clears the flag, so the scale and phase stay where they were and
	/// resume from there.
	/// </summary>
	private void ScaleImg()
	{
		if(b_isScale)
		{
			f_timer+=Time.deltaTime;
			
			if(by_step==0)
			{
				SelefImg.transform.localScale=new Vector2(Mathf.Lerp(1,1.05f,f_timer),Mathf.Lerp(1,1.05f,f_timer));
			}
			else
			{
				SelefImg.transform.localScale=new Vector2(Mathf.Lerp(1.05f,1,f_timer),Mathf.Lerp(1.05f,1,f_timer));
			}
			
			if(f_timer>=1)
			{
				if(by_step==0)
				{
					by_step=1;
				}
				else
				{
					by_step=0;
				}
				
				f_timer=0;
			}
		}

	}

	public void StopScale()
	{
		b_isScale=false;
	}
}
