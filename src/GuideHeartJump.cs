/*
 * Makes an object bob up 10 units and back forever, each frame in Update, with a
 * squash-and-stretch on its height. sby_step is 1 while it rises and -1 while it falls. The
 * vertical scale shrinks near the end of each fall and is restored when the rise begins.
 */
using UnityEngine;

public class GuideHeartJump : MonoBehaviour 
{
	private float f_timer;
	private sbyte sby_step;

	private float f_TargetPosY;
	private float f_OriPosY;

	private float f_scaleTimer;
	private bool b_isScaleing;

	private float f_speedRate = 4;
	// Use this for initialization
	void Start () 
	{
		sby_step = 1;
		f_OriPosY = transform.localPosition.y;
		// The bob range is fixed from the position at Start; moving the object later does not
		// change the range.
		f_TargetPosY = transform.localPosition.y+10;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Move();
	}

	private void Move()
	{
		// Speed is eased by the Lerps below: 4 slowing to 0.8 while rising, and 0.8 speeding to 4
		// while falling.
		f_timer+= Time.deltaTime * f_speedRate;
		if(sby_step == 1)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(f_OriPosY, f_TargetPosY, f_timer));
			f_speedRate = Mathf.Lerp(4, 0.8f, f_timer);
		}
		else if(sby_step == -1)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(f_TargetPosY, f_OriPosY, f_timer));
			f_speedRate = Mathf.Lerp(0.8f, 4, f_timer);
		}

		// Each half lasts until the timer reaches 1.5, but Lerp clamps at 1, so the object holds
		// at the end point for the last part.
		if(f_timer>=1.5f)
		{
			if(sby_step == -1)
			{
				b_isScaleing = false;
			}
			f_timer = 0;
			// Flips direction; starting a rise always restores the height from 0.6 to 0.8.
			sby_step*=-1;
			if(sby_step == 1)
			{
				StartScale();
			}
		}
		else if(f_timer>=1)
		{
			// Once the fall reaches its end point, the squash from 0.8 to 0.6 starts once;
			// b_isScaleing stops repeat starts.
			if(sby_step == -1 && !b_isScaleing)
			{
				StartScale();
			}
		}
	}

	private void StartScale()
	{
        InvokeRepeating("Scaling", 0f, 0.02f);
		b_isScaleing = true;
	}

	private void Scaling()
	{
		// At 0.1 per 0.02 s tick, a scale pass ends after 10 ticks, about 0.2 s.
		f_scaleTimer+=0.1f;
		if(sby_step == 1)
		{
			transform.localScale = new Vector3(0.8f, Mathf.Lerp(0.6f, 0.8f, f_scaleTimer), 1);
		}
		else if(sby_step == -1)
		{
			transform.localScale = new Vector3(0.8f, Mathf.Lerp(0.8f, 0.6f, f_scaleTimer), 1);
		}
		if(f_scaleTimer>=1)
		{
			f_scaleTimer = 0;
			CancelInvoke("Scaling");
			if(sby_step == 1)
			{
				b_isScaleing = false;
			}
		}
	}
}
