/*
 * Opens the VIP upgrade panel: SetVip sets the level title and starts a coroutine that loads a
 * JSON file, lets each content entry fill itself, then scales the panel up past full size and back
 * before starting the banner animation. A static instance, callback and flag are shared with other
 * scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;

public class VipUpCanvas : MonoBehaviour {

    //BanerLayer UI
    public VipUpBanner VipUpBannerScript;
    public Text BannerTitleTxt;
    //CenterLayer -- SpLayer1
    public VipUpContent[] Arr_VipUpCont;
    //CenterLayer -- SpLayer2
    public VipUpPlants VipUpPlantsScript;
    //父物体-动画
    public Transform DetealPanelTrans;

    //Json
    public JsonData VipUpJD;

    //动画时间
    private float f_OpenTimer;

    //回调函数
    public static DELE_VOID mCallFun;

    //Instance
    static VipUpCanvas _instance;

	void Start () {
        // Instance stays null until Start runs, so code reading Instance before then gets null.
        _instance = this;
	}

    //是否是完成升VIP动作
    public static bool isLevelUp = false;
    void OnDisable()
    {
        isLevelUp = false;
    }    

    //显示VIP
    public void SetVip()
    {
        BannerTitleTxt.text = "会员" + Commons.by_S_VIPLv + "级";
        //开启获取Json
        StartCoroutine(GetJson());
    }

    //开启动画获取JSON
    private IEnumerator GetJson()
    {
        string path = string.Format("{0}VipUpJson/vipup.json", ManagerScript.Instance.AssetsPath);
        WWW www_shop = new WWW(path);
        yield return www_shop;
        //JSON
        VipUpJD = JsonMapper.ToObject(www_shop.text);
        
        // Runs only after the request completes, so each content entry can read VipUpJD.
        for (int a = 0; a < Arr_VipUpCont.Length; a++)
        {
            //初始化内容
            Arr_VipUpCont[a].SetContent();
        }
        //开启VIP面板
        StartOpenPanel();
    }

    //开启面板动画
    private void StartOpenPanel()
    {
        f_OpenTimer = 0;
        InvokeRepeating("Opening1", 0, 0.02f);
    }
    private void Opening1()
    {
        // With steps of 0.08 every 0.02 s, thirteen calls pass 1: scale goes from 0.5 to 1.1, and
        // Lerp clamps the last overshoot.
        f_OpenTimer += 0.08f;
        DetealPanelTrans.localScale = new Vector3(Mathf.Lerp(0.5f, 1.1f, f_OpenTimer), Mathf.Lerp(0.5f, 1.1f, f_OpenTimer), 1);
        if (f_OpenTimer >= 1)
        {
            f_OpenTimer = 0;
            InvokeRepeating("Opening2", 0, 0.02f);
            CancelInvoke("Opening1");
        }
    }
    void Opening2()
    {
        // Steps of 0.12 take nine calls to settle from 1.1 back to 1.
        f_OpenTimer += 0.12f;
        DetealPanelTrans.localScale = new Vector3(Mathf.Lerp(1.1f, 1f, f_OpenTimer), Mathf.Lerp(1.1f, 1f, f_OpenTimer), 1);
        if (f_OpenTimer >= 1)
        {
            f_OpenTimer = 0;
            //Banner开启动画
            VipUpBannerScript.StartOpen();
            CancelInvoke("Opening2");
        }
    }

    //静态
    public static VipUpCanvas Instance
    {
        get { return _instance; }
    }
}
