/*
 * Plays the VIP level-up banner opening through chained InvokeRepeating timers that StartOpen
 * begins. The banners and title widen from 0, then the banners settle from 1.1 back to 1 while the
 * lights grow, and when the lights finish, VipUpPlantsScript.StartShow is called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VipUpBanner : MonoBehaviour
{
    public Image[] arr_lightImg;
    public Image[] arr_bannerImg;
    public Text titleTxt;
    float f_OpenTimer;
    float f_lightTimer;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StartOpen()
    {
        f_OpenTimer = 0;
        // The stages are invoked by method name, so renaming OpenBanner1, OpenBanner2 or
        // OpenLight1 breaks the chain.
        InvokeRepeating("OpenBanner1", 0.0f, 0.02f);
    }

    void OpenBanner1()
    {
        // Steps of 0.1 every 0.02 s reach 1 after about ten ticks, roughly 0.2 s; Mathf.Lerp
        // clamps t, so any overshoot holds full scale.
        f_OpenTimer += 0.1f;
        for(int i=0; i< arr_bannerImg.Length; i++)
        {
            arr_bannerImg[i].transform.localScale = new Vector3(Mathf.Lerp(0, 1.1f, f_OpenTimer), 1, 1);
        }
        titleTxt.transform.localScale = new Vector3(Mathf.Lerp(0, 1, f_OpenTimer), 1, 1);
        if (f_OpenTimer >= 1.0f)
        {
            f_OpenTimer = 0.0f;
            // f_OpenTimer is shared with OpenBanner2, so it is reset first; OpenBanner1 then
            // cancels itself.
            InvokeRepeating("OpenBanner2", 0.0f, 0.02f);
            InvokeRepeating("OpenLight1", 0.0f, 0.02f);
            CancelInvoke("OpenBanner1");
        }
    }

    void OpenBanner2()
    {
        f_OpenTimer += 0.1f;
        for (int i = 0; i < arr_bannerImg.Length; i++)
        {
            arr_bannerImg[i].transform.localScale = new Vector3(Mathf.Lerp(1.1f, 1, f_OpenTimer), 1, 1);
        }
        if (f_OpenTimer >= 1.0f)
        {
            f_OpenTimer = 0.0f;
            CancelInvoke("OpenBanner2");
        }
    }

    void OpenLight1()
    {
        // Steps of 0.08 take 13 ticks to pass 1 (0.96, then 1.04), about 0.26 s.
        f_lightTimer += 0.08f;
        for(int i = 0; i < arr_lightImg.Length; i++)
        {
            arr_lightImg[i].transform.localScale = new Vector3(Mathf.Lerp(0, 1, f_lightTimer), Mathf.Lerp(0, 1, f_lightTimer), 1);
        }
        if (f_lightTimer >= 1.0f)
        {
            f_lightTimer = 0.0f;
            VipUpCanvas.Instance.VipUpPlantsScript.StartShow();
            CancelInvoke("OpenLight1");
        }
    }
}
