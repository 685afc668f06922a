/*
 * Shows gold, gems, name, level and head image on a top bar, refreshing whenever RoleInfoChange
 * fires while the bar is enabled. Its two shop buttons show a notice instead of opening the shop
 * until Commons.Instance.byGuideStep reaches 210.
 */
using UnityEngine;
using UnityEngine.Events;
using LitJson;

/// <summary>
/// 通用界面顶部资源显示
/// </summary>
public class UIRoleInfoMain : MonoBehaviour
{
    /// <summary>
    /// 通用界面UI元素管理脚本
    /// </summary>
    private GetElement mRoleInfoGem;
    /// <summary>
    /// 大小动画
    /// </summary>
    public BigScale BigScaleScript;
    /// <summary>
    /// 大小动画
    /// </summary>
    public BigScale MoneyBigSt;

    /// <summary>
    /// 静态实例
    /// </summary>
    private static UIRoleInfoMain _instance;

    void Awake()
    {
        mRoleInfoGem = this.GetComponent<GetElement>();
        mRoleInfoGem.getButton(0).onClick.AddListener(delegate
        {
            // Below step 210 the notice is shown and the handler returns without opening the shop;
            // button 1 applies the same gate before calling OpenShop with 2.
            if (Commons.Instance.byGuideStep < 210)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "商店功能第五天开启！", string.Empty, null, null, false);
                return;			
            }
            
            ShopMain.OpenShop(null, 4);
        });
        mRoleInfoGem.getButton(1).onClick.AddListener(delegate
        {
            if (Commons.Instance.byGuideStep < 210)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "商店功能第五天开启！", string.Empty, null, null, false);
                return;			
            }
			
            ShopMain.OpenShop(null, 2);
        });
    }

    /// <summary>
    /// 设置静态实例
    /// </summary>
    void Start()
    {
        // Start runs after Awake and the first OnEnable, so Instance is still null during this
        // object's first Refresh.
        _instance = this;
    }

    void OnEnable()
    {
        Utility.EventManager.Instance.AddEventListener(EventID.RoleInfoChange, Refresh);
        Refresh(null);
    }
    /// <summary>
    /// 刷新资源相关信息
    /// </summary>
    public void Refresh(object[] obj)
    {
        if (this.gameObject == null)
        {
            return;
        }
        // SetLvM runs before the scan, which UIRoleInfo.Refresh does not do; the scan then picks
        // the highest index whose ListLvM threshold Money meets, or 0 if none.
        Commons.Instance.SetLvM();
        Commons.by_S_VIPLv = 0;
        for (int i = Commons.ListLvM.Count - 1; i >= 0; i--)
        {
            if (GameMain.m_RoleData.BinaryData.Money >= Commons.ListLvM[i])
            {
                Commons.by_S_VIPLv = (byte)i;
                break;
            }
        }

        mRoleInfoGem.getText(0).text = GameMain.m_RoleData.Gold.ToString();
        mRoleInfoGem.getText(1).text = GameMain.m_RoleData.Gem.ToString();

        mRoleInfoGem.getText(2).text = GameMain.m_RoleData.Name;
        mRoleInfoGem.getText(3).text = "Lv." + Commons.by_S_VIPLv.ToString();

        string strHead = string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head);
        UIResourceLoadMgr.LoadAsset_Texture(strHead, null, mRoleInfoGem.getRawImage(0));
    }
    /// <summary>
    /// Matches the listener added in OnEnable, so a disabled bar ignores RoleInfoChange.
    /// </summary>
    void OnDisable()
    {
        Utility.EventManager.Instance.RemoveEventListener(EventID.RoleInfoChange, Refresh);
    }

    /// <summary>
    /// 静态实例
    /// </summary>
    public static UIRoleInfoMain Instance
    {
        get { return _instance; }
    }
}
