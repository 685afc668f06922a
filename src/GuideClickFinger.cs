/*
 * Plays two guide animations, each driven by InvokeRepeating every 0.02 s: a finger tap that
 * cycles sprites, and a loop that slides the finger down. Each loop keeps running until its
 * matching Cancel method stops it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideClickFinger : MonoBehaviour 
{
	public Image _fingerImg;
	public Sprite[] arr_fingerSp;
	private float f_timer;
	private byte by_step;

	private float f_scrollTimer;
	private Vector2 vec_oriPos;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void StartClickAni()
	{
		f_timer = 0;
		by_step = 0;
		InvokeRepeating("Clicking", 0, 0.02f);
	}

	private void Clicking()
	{
		// At 0.12 per tick, the timer reaches 1 after 9 ticks, so the step advances about every
		// 0.18 s.
		f_timer+=0.12f;
		if(f_timer>=1)
		{
			by_step++;
			f_timer = 0;
			// Steps 1 to 3 show sprites 1 to 3, step 4 goes back to sprite 0, steps 5 to 7 hold
			// that sprite as a pause, and step 8 wraps to 0; arr_fingerSp needs at least 4
			// sprites.
			if(by_step<4)
			{
				_fingerImg.sprite = arr_fingerSp[by_step];
			}
			else if(by_step == 4)
			{
				_fingerImg.sprite = arr_fingerSp[0];
			}
			else if(by_step >= 8)
			{
				by_step = 0;
				_fingerImg.sprite = arr_fingerSp[by_step];
			}
		}
	}

	public void CancelClicking()
	{
		// Hides the finger as well as stopping the tap loop.
		gameObject.SetActive(false);
		CancelInvoke("Clicking");
	}
	#region 滑动
	public void StartScroll()
	{
		f_scrollTimer = 0;
		// The start position is stored so that each pass slides from the same point.
		vec_oriPos = new Vector2(transform.localPosition.x,transform.localPosition.y);
		InvokeRepeating("Scrolling", 0, 0.02f);
	}

	private void Scrolling()
	{
		f_scrollTimer+=0.015f;
		// The finger moves 150 units down over about 67 ticks, then the timer reset snaps it back
		// to the start.
		transform.localPosition = new Vector3(vec_oriPos.x, Mathf.Lerp(vec_oriPos.y, vec_oriPos.y-150, f_scrollTimer),0);
		if(f_scrollTimer>=1)
		{
			f_scrollTimer = 0;
		}
	}

	public void CancelScroll()
	{
		CancelInvoke("Scrolling");
	}
	#endregion
}
