/*
 * Plays press and release animations on a UI button and, on click, plays the voice clip named for
 * the current girl order. Once that clip's coroutine finishes, its length drives a timer repeating
 * every 0.02 seconds that lights the images in arr_SX one by one in a cycle until the clip's time
 * runs out, then shows them all.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GirlVoiceBtn : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
	public Animation _animation;
	public Image[] arr_SX;

	float f_ClipLength = 0f;
	float f_clipTimer;
	float f_stepTimer;
	byte by_step;

	void Start () {}
	void Update () {}

	#region 按鈕互動部分
	public void OnPointerClick(PointerEventData eventData)
	{
		StartCoroutine(GetVoice());
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		_animation.Play("Normal");
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		_animation.Play("Press");
	}
	#endregion

	public void Click() {}

	public IEnumerator GetVoice()
	{
		yield return StartCoroutine(ManagerScript.Instance.m_PlayVoice.Play("VoiceChat/" + GirlPanel.Instance.GirlSetGirlsScript.Cls_GirlBaseInfo[Commons.Instance.byGirlOrder].strVoice));
		f_ClipLength = ManagerScript.Instance.m_PlayVoice.GetClipLeng();
		StartVoiceAni();
	}

	void StartVoiceAni()
	{
		f_clipTimer = 0f;
		by_step = 0;
		f_stepTimer = 0f;
		// Voicing adds 0.02 per call to mirror this repeat rate, so both timers track elapsed
		// seconds.
		InvokeRepeating("Voicing", 0f, 0.02f);
		for (int i = 1; i < arr_SX.Length; i++)
			arr_SX[i].enabled = false;
	}

	void Voicing()
	{
		f_clipTimer += 0.02f;
		f_stepTimer += 0.02f;
		if ( f_stepTimer >= 0.3f)
		{
			// About every 0.3s, indices 0, 1 and 2 turn on, then the next step hides all from
			// index 1.
			if (by_step < 3)
			{
				arr_SX[by_step].enabled = true;
				by_step ++;
			}
			else
			{
				by_step = 0;
				for (int i = 1; i < arr_SX.Length; i++)
					arr_SX[i].enabled = false;
			}
			f_stepTimer = 0f;
		}
		// A clip length of zero stops the cycle on the first call.
		if (f_clipTimer >= f_ClipLength)
		{
			CancelInvoke("Voicing");
			for (int i = 0; i < arr_SX.Length; i++)
				arr_SX[i].enabled = true;
		}
	}
	public void ReShowSX()
	{
		for (int i = 0; i < arr_SX.Length; i++)
			arr_SX[i].enabled = true;
	}
}
