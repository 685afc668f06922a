/*
 * Animates one planet in the VIP level track. StartAlpha fades its CanvasGroup in from 0.3 alpha
 * while StartBigGO scales BigTrans from 0.5 to 1.2 and then back to 1; SetPlanet swaps to the
 * unlocked image and link line; NowVipPlanet shows the glow and grows the image and level text in
 * two steps. Each effect keeps its own timer, so the fade, scale and highlight can run at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipUpPlant : MonoBehaviour {

    //图片
    public Image OpenImg;
    public Image NoOpenImg;
    //背光
    public Image BackBarImg;
    //等级
    public Text LvlTxt;
    //连接线
    public Image ConnectImg;
    public Image ConnectGreyImg;

    //变化UI
    public CanvasGroup CanvasGroupScript;
    //变化缩放
    public Transform BigTrans;

    //动画计时
    float f_timer;
    float f_alphaTimer;
    float f_bigTimer;

	void Start () {
    }
	
	void Update () {
	}

    //星球颜色
    public void SetPlanet()
    {
        OpenImg.enabled = true;
        NoOpenImg.enabled = false;
        //连接线
        if (ConnectImg != null)
        {
            ConnectImg.enabled = true;
            ConnectGreyImg.enabled = false;
        }
    }

    //激活到最高效果
    public void NowVipPlanet()
    {
        f_timer = 0;
        BackBarImg.enabled = true;
        InvokeRepeating("Effect1", 0, 0.02f);
    }
    private void Effect1()
    {
        f_timer += 0.06f;
        // Image grows from 95 to 150 units square and the level text to 1.3 scale, in steps of
        // 0.06.
        OpenImg.rectTransform.sizeDelta = new Vector2(Mathf.Lerp(95f, 150f, f_timer), Mathf.Lerp(95f, 150f, f_timer));
        LvlTxt.transform.localScale = new Vector3(Mathf.Lerp(1f, 1.3f, f_timer), Mathf.Lerp(1f, 1.3f, f_timer), 1);
        if (f_timer >= 1)
        {
            f_timer = 0;
            InvokeRepeating("Effect2", 0, 0.02f);
            CancelInvoke("Effect1");
        }
    }
    private void Effect2()
    {
        f_timer += 0.06f;
        // Settles the image at 128 units and the text at 1.2 scale.
        OpenImg.rectTransform.sizeDelta = new Vector2(Mathf.Lerp(150f, 128f, f_timer), Mathf.Lerp(150f, 128f, f_timer));
        LvlTxt.transform.localScale = new Vector3(Mathf.Lerp(1.3f, 1.2f, f_timer), Mathf.Lerp(1.3f, 1.2f, f_timer), 1);
        LvlTxt.text = "<color=#ffd802>" + LvlTxt.text + "</color>";
        if (f_timer >= 1)
        {
            CancelInvoke("Effect2");
        }
    }

    //开启星球显示动画
    public void StartAlpha()
    {
        f_alphaTimer = 0;
        StartBigGO();//星球大变小
        InvokeRepeating("Alphaing", 0, 0.02f);
    }
    private void Alphaing()
    {
        // Steps of 0.02 every 0.02 s make the fade take about one second, longer than the two
        // 0.05-step scale phases.
        f_alphaTimer += 0.02f;
        CanvasGroupScript.alpha = Mathf.Lerp(0.3f, 1f, f_alphaTimer);
        if (f_alphaTimer >= 1f)
        {
            CancelInvoke("Alphaing");
        }
    }
    public void StartBigGO()
    {
        f_bigTimer = 0;
        InvokeRepeating("BigGOing1", 0, 0.02f);
    }
    private void BigGOing1()
    {
        f_bigTimer += 0.05f;
        BigTrans.localScale = new Vector3(Mathf.Lerp(0.5f, 1.2f, f_bigTimer), Mathf.Lerp(0.5f, 1.2f, f_bigTimer), 1);
        if (f_bigTimer >= 1)
        {
            f_bigTimer = 0;
            InvokeRepeating("BigGOing2", 0, 0.02f);
            CancelInvoke("BigGOing1");
        }
    }
    private void BigGOing2()
    {
        f_bigTimer += 0.05f;
        BigTrans.localScale = new Vector3(Mathf.Lerp(1.2f, 1f, f_bigTimer), Mathf.Lerp(1.2f, 1f, f_bigTimer), 1);
        if (f_bigTimer >= 1)
        {
            f_bigTimer = 0;
            CancelInvoke("BigGOing2");
        }
    }
}
