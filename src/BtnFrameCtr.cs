/*
 * Steps a button icon through numbered sprite frames loaded from Resources, moving one frame each
 * time an accumulated timer reaches 1. After the last frame it shows frame 1 again and cancels
 * pending Invoke calls of Aning. Aning is private, so it runs only through such invokes. StartAni
 * resets the counters, and CancalAning and PuaseAning both cancel the invokes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BtnFrameCtr : MonoBehaviour {

    public byte byFrameCount;
    public string strAniName;
    public Image iconImg;

    public float fAddTime;
    float f_timer;
    byte by_step;
    /// <summary>
    /// Caches each loaded frame by its step number, so each frame is loaded and instantiated at
    /// most once per component.
    /// </summary>
    Dictionary<byte, Sprite> dic_img = new Dictionary<byte, Sprite>();

	// Use this for initialization
	void Start () {
        by_step = 1;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void StartAni()
    {
        f_timer = 0;
        by_step = 1;
    }

    void Aning()
    {
        // Each call adds fAddTime, so with fAddTime 0.25 the frame changes on every fourth call.
        f_timer += fAddTime;
        if (f_timer >= 1)
        {
            by_step++;

            // Past the last frame the icon goes back to frame 1, the schedule is cancelled and
            // MainBtnsCtr is flagged, so one pass plays and then stops.
            if (by_step > byFrameCount)
            {
                by_step = 1;
                if (!dic_img.ContainsKey(by_step))
                {
                    // The path is the prefix plus the step number: strAniName "btn" and step 3
                    // give "ResBtnAni/btn3".
                    Sprite spr = Instantiate((Sprite)Resources.Load("ResBtnAni/" + strAniName + by_step, typeof(Sprite)));
                    dic_img.Add(by_step, spr);
                }
                CancalAning();
                iconImg.sprite = dic_img[by_step];
                MainBtnsCtr.Instance.bIsComputeTip = true;
            }
            else
            {
                if (!dic_img.ContainsKey(by_step))
                {
                    Sprite spr = Instantiate((Sprite)Resources.Load("ResBtnAni/" + strAniName + by_step, typeof(Sprite)));
                    dic_img.Add(by_step, spr);
                }
                iconImg.sprite = dic_img[by_step];
            }
            f_timer = 0;
        }
    }

    public void CancalAning()
    {
        CancelInvoke("Aning");
        
    }

    public void PuaseAning()
    {
        CancelInvoke("Aning");
    }
}
