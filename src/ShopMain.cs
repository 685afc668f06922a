/*
 * Drives the shop window. It loads shop.json, builds one menu button per menu key and selects the
 * button given by the static index, which OpenShop sets before showing the window. Start is a
 * coroutine, so the first OnEnable returns early and Start calls it again once the JSON is parsed.
 * The index is reset to 0 on disable and destroy, so each opening selects the first menu unless a
 * caller passes another.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class ShopMain : MonoBehaviour
{
    [HideInInspector]
    public AssetBundle ShopAsset;

    public Animator ShopAni;
    public GameObject MenuGrid;
    public GameObject TimeGrid;
    public GameObject ItemGrid;

    public GameObject MenuButtonPre;
    public GameObject TimeButtonPre;
    public GameObject ItemButtonPre;

    /// <summary>
    /// Menu to select the next time the window is enabled. OnEnable matches it against each
    /// button's index.
    /// </summary>
    public static byte index = 0;
    [HideInInspector]
    public GameObject LastQueDing;

    public static GameObject mShopCanvas = null;

    public JsonData json;
    bool isInit = false;

    IEnumerator Start()
    {
        string shop_json = "shop.json";
        string uri = ManagerScript.Instance.AssetsPath;
        string path = string.Format("{0}Shop/{1}", uri, shop_json);
        WWW www_shop = new WWW(path);
        yield return www_shop;

        json = JsonMapper.ToObject(www_shop.text);
        www_shop.Dispose();
        transform.SetParent(GameObject.Find("GameMainCamera").transform);
        isInit = true;
        // OnEnable already ran before the JSON existed and returned early, so it is called by hand
        // here.
        OnEnable();
        // Passing false keeps the local position and scale when moving under the popup root.
        transform.SetParent(PribeZa.UI.TTUIRoot.Instance.popupRoot, false);
    }

    void OnEnable()
    {
        if (!isInit)
        {
            return;
        }
        Transform trans = MenuGrid.transform;
        int childCount = trans.childCount;
        float n = 1280f / Screen.width;
        // Height is 106 per JSON entry plus 10 times 1280/Screen.width. With 5 entries on a
        // 1280-wide screen that is 530 + 10 = 540.
        MenuGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(220.0f, json.Count * 106 + 10f * n);
		int flg = 0;
        for (byte i = 0; i < json.Count; i++)
        {
            IDictionary dic = json[i];
            // Every key other than items becomes a button; its value is an array holding a sprite
            // name and an outline colour.
            foreach (string key in dic.Keys)
            {
                if (key != "items")
                {
					flg++;
                    GameObject go;
                    // Existing children are reused by entry index, and new buttons are
                    // instantiated only when the grid has too few.
                    if (i < childCount)
                    {
                        go = trans.GetChild(i).gameObject;
                        go.SetActive(true);
                    }
                    else
                    {
                        go = (GameObject)Instantiate(MenuButtonPre);
                    }
                    go.transform.SetParent(trans);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.one;

                    ShopMenuButton sm = go.GetComponent<ShopMenuButton>();
                    JsonData js = (JsonData)dic[key];
                    string ui = (string)js[0];
                    string color = (string)js[1];

                    sm.SetMenuButton(key, ui, color);
                    //默认点击金币菜单
                    sm.index = i;

                    if (i == ShopMain.index)
                        sm.OnClick();
                    if (key == "服装礼物")
                    {
                        go.name = "ClothButton";
                    }
                }
            }
        }

        // flg counts the buttons built, so children left over from a longer earlier list are
        // hidden.
        if (flg < childCount)
        {
            for (int j = flg; j < childCount; j++)
            {
                trans.GetChild(j).gameObject.SetActive(false);
            }
        }
        //商店场景动画播放
        ShopAni.Play("ShowShop");
    }

    public void CloseClick()
    {
        MainBtnsCtr.Instance.bIsGuildChange = false;
        ShopAni.Play("HideShop");
    }

    public void ShowMainUI()
    {
        // Tutorial step 80 advances when the shop hands back to the main UI.
        if (Commons.Instance.byGuideStep == 80)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        GameMain.Instance.ShowUI();
        gameObject.SetActive(false);
    }
    void OnDestroy()
    {
        index = 0;
        mShopCanvas = null;
    }

    void OnDisable()
    {
        index = 0;
    }

    public void ShowFinish()
    {
        if (Commons.Instance.byGuideStep == 75)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
    }

    public static void OpenShop(DELE_VOID mCallFun = null, byte mindex = 0)
    {
        // The first call loads the Shop/Shop panel asynchronously and keeps it in mShopCanvas;
        // later calls reuse it.
        if (!mShopCanvas)
        {
            UIResourceLoadMgr.LoadUIPanel("Shop/Shop", (UnityEngine.Object o, object[] objs) =>
            {
                mShopCanvas = o as GameObject;
                mShopCanvas.transform.SetParent(GameMain.Instance.transform);

                if (mCallFun != null)
                {
                    mCallFun();
                }

                ShopMain.index = mindex;
            });
        }
        else
        {
            if (mCallFun != null)
            {
                mCallFun();
            }

            // index is set before SetActive(true), so the OnEnable that follows selects the
            // requested menu.
            ShopMain.index = mindex;

            mShopCanvas.SetActive(true);
        }
    }
}
