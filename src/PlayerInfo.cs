/*
 * Shows the player's head, name, gold, gem and level on the main screen. It refreshes on Start, on
 * enable, and whenever the role's gold or gem events fire. Start sets the static Instance and
 * subscribes to those events, and OnDestroy unsubscribes. The level is the highest index in
 * Commons.ListLvM whose threshold the accumulated Money reaches, and it is also stored in the
 * shared Commons.by_S_VIPLv.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfo : MonoBehaviour
{
    public RawImage HeadRImg;
    public Text NameTxt;
    public Text PlayDay;
    public Text Money;
    public Text Gem;
    public BigScale BigScaleScript;
    public BigScale MoneyBigSt;

    public GameObject GoldAdd;
    public GameObject GemAdd;


    private static PlayerInfo _instance;
    static DELE_VOID wr;
    static DELE_VOID ws;


    void Start()
    {
        _instance = this;
        SetHead();
        NameTxt.text = GameMain.m_RoleData.Name;
        UpDataUI();
        GameMain.m_RoleData.Gold_Event += UpDataUI;
        GameMain.m_RoleData.Gem_Event += UpDataUI;
    }
    void OnDestroy()
    {
        GameMain.m_RoleData.Gold_Event -= UpDataUI;
        GameMain.m_RoleData.Gem_Event -= UpDataUI;
    }

    void OnEnable()
    {
        UpDataUI();
    }

    /// <summary>
    /// 更新主界面中UI显示信息
    /// </summary>
    public void UpDataUI()
    {
        Money.text = GameMain.m_RoleData.Gold.ToString();
        Gem.text = GameMain.m_RoleData.Gem.ToString();
        Commons.by_S_VIPLv = 0;
        // Walks the thresholds from the top down and stops at the first one reached. With
        // thresholds 0, 100 and 500 and Money 320, index 1 is chosen and Lv.1 is shown; if none is
        // reached the level stays 0.
        for (int i = Commons.ListLvM.Count - 1; i >= 0; i--)
        {
            if (GameMain.m_RoleData.BinaryData.Money >= Commons.ListLvM[i])
            {
                Commons.by_S_VIPLv = (byte)i;
                break;
            }
        }
        PlayDay.text = string.Format("Lv.{0}", Commons.by_S_VIPLv);
        SetHead();
    }

    public static PlayerInfo Instance
    {

        get { return _instance; }
    }

    public void BuyGold()
    {
        // The shop opens only while GameMain.MainLock is true, and the callback passed in hides
        // the main UI. Otherwise the tap is ignored.
        if (GameMain.Instance.MainLock)
        {
            ShopMain.OpenShop(() => { GameMain.Instance.HideUI(); }, 4);
        }
    }

    public void BuyGem()
    {
        if (GameMain.Instance.MainLock)
        {
            ShopMain.OpenShop(() => { GameMain.Instance.HideUI(); }, 2);
        }
    }

    public void HideButton()
    {
        GoldAdd.SetActive(false);
        GemAdd.SetActive(false);
    }

    public void ShowButton()
    {
        GoldAdd.SetActive(true);
        GemAdd.SetActive(true);
    }
    public void SetHead()
    {
        string head_path = string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head);
        UIResourceLoadMgr.LoadAsset_Texture(head_path, null, HeadRImg);
    }

}
