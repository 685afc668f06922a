/*
 * Drives a shared top bar showing gold, gems, name, a level and a head image, plus phone-related
 * icons. One instance is tracked statically: OpenUI either loads the panel or re-parents the
 * existing one. While enabled it listens for RoleInfoChange and PhoneNewEvent. On enable it
 * fetches street data first when no clothes data is cached, or otherwise asks StreetDataMgr for
 * phone events at once; that broadcast comes back through OnPhoneNewEvent, which may pop up the
 * incoming-call page and refresh the icons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using PribeZa.UI;
using LitJson;
using Utility;

/// <summary>
/// 通用资源面板显示
/// </summary>
public class UIRoleInfo : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; OpenUI checks it for null to decide whether the panel
    /// must be loaded.
    /// </summary>
    private static UIRoleInfo s_Instance = null;

    /// <summary>
    /// 通用界面UI元素管理脚本
    /// </summary>
    private GetElement mRoleInfoGem;
    /// <summary>
    /// 手机事件数据
    /// </summary>
    private JsonData servPhoneEventJd;

    void Awake()
    {
        s_Instance = this;
        mRoleInfoGem = this.GetComponent<GetElement>();
        // Buttons 0 and 1 call OpenShop with 4 and 2; unlike UIRoleInfoMain there is no guide-step
        // check here.
        mRoleInfoGem.getButton(0).onClick.AddListener(delegate
        {
            ShopMain.OpenShop(null, 4);
        });
        mRoleInfoGem.getButton(1).onClick.AddListener(delegate
        {
            ShopMain.OpenShop(null,2);
        });

        // Game object 1 is the one RefreshPhoneBtnState shows or hides by guide state; clicking it
        // opens the phone main page.
        EventTriggerListener.GetListener(mRoleInfoGem.getGameObject(1)).onPointerClick+=delegate(GameObject o)
        {
            TTUIPage.ShowPage<UIPhoneMainPage>();
        };
    }

    /// <summary>
    /// 手机收到新信息
    /// </summary>
    /// <param name="obj"></param>
    private void OnPhoneNewEvent(object[] obj)
    {
        // An empty argument array skips the popup, but the icons are still refreshed below.
        if (obj.Length > 0)
        {
            servPhoneEventJd = obj[0] as JsonData;
            
            JsonData mEventsJd=servPhoneEventJd["events"];
            //有新消息则弹窗
            if (mEventsJd.Count>0)
            {
                // The popup appears only while this bar is active; the event data is kept in
                // servPhoneEventJd either way.
                if (this.gameObject.activeSelf)
                {
                    TTUIPage.ShowPage<UIPhoneIncomingTelegramPage>(servPhoneEventJd);
                }
                
            }
        }

        //底层按钮状态刷新，显示是否有手机图标
        RefreshPhoneBtnState();
    }

    /// <summary>
    /// 打开手机引导
    /// </summary>
    public static void OpenPhoneGuide()
    {
        // The per-user streetMainGuide flag is reset to 0, then the phone-open notice is shown
        // only if this user has no phoneFunctionGuide key and the mobile_new guide is not running.
        string strkey_phone = "streetMainGuide" + GameMain.m_uid;
        PlayerPrefs.SetInt(strkey_phone, 0);

        bool isPhoneFunctionGuide = PlayerPrefs.HasKey("phoneFunctionGuide" + GameMain.m_uid);
        bool isCurGuide = MonoSingletion<GuideManager>.Instance.IsGuide("mobile_new");
        if (isPhoneFunctionGuide == false && isCurGuide == false)
        {
            //-------------弹出手机功能开启----------------
            TTUIPage.ShowPage<UIGuideFunctionOpenNotice>(GuideTypeEnum.phoneOpen);
            // The hide callback reaches the bar through the static instance, which may be gone by
            // then, hence the null checks.
            TTUIPage.GetPage<UIGuideFunctionOpenNotice>().mHindCall = delegate(object o)
            {
                if (UIRoleInfo.Instance != null && UIRoleInfo.Instance.gameObject != null)
                {
                    UIRoleInfo.Instance.RefreshPhoneBtnState();
                }
            };
        }
    }

    /// <summary>
    /// 刷新手机状态
    /// </summary>
    private void RefreshPhoneBtnState()
    {
        if (this.gameObject == null)
        {
            return;
        }

        // Object 1 shows once this uid has a phoneFunctionGuide key or while mobile_new is the
        // current guide; object 0 shows when any NPC has a new message or missed_call is 1.
        bool isPhoneFunctionGuide = PlayerPrefs.HasKey("phoneFunctionGuide" + GameMain.m_uid);
        bool isCurGuide = MonoSingletion<GuideManager>.Instance.IsGuide("mobile_new");
        if (isPhoneFunctionGuide || isCurGuide)//引导开启过后或者引导正在进行则显示手机图标
        {
            mRoleInfoGem.getGameObject(1).SetActive(true);
        }
        else
        {
            mRoleInfoGem.getGameObject(1).SetActive(false);
        }

        if (StreetDataMgr.Instance.IsPhoneNewMessage() || StreetDataMgr.Instance.IsMissedCall())
        {
            mRoleInfoGem.getGameObject(0).SetActive(true);
        }
        else
        {
            mRoleInfoGem.getGameObject(0).SetActive(false);
        }
    }

    /// <summary>
    /// 手机有新事件通知关闭
    /// </summary>
    /// <param name="obj"></param>
    private void NewEventClose(object[] obj)
    {
        servPhoneEventJd = null;
        // Rect transform 0 is set back to zero rotation and its DOTween animation is killed, so it
        // stops upright rather than at whatever angle the tween had reached.
        RectTransform trf = mRoleInfoGem.getRectTransform(0);
        trf.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        trf.GetComponent<DOTweenAnimation>().DOKill();
    }

    void OnEnable()
    {
        // Both listeners are removed in OnDisable, so events reach the bar only while it is
        // enabled.
        EventManager.Instance.AddEventListener(EventID.RoleInfoChange, Refresh);
        EventManager.Instance.AddEventListener(EventID.PhoneNewEvent, OnPhoneNewEvent);

        RefreshPhoneBtnState();

        // An empty clothes dictionary means street data has not been fetched: the reply is stored,
        // the config tables are loaded, and only then are phone events requested. A failed request
        // is ignored, and phone events are then not requested.
        if (StreetDataMgr.Instance.MClothesDir.Count <= 0)
        {
            NetLinkerManager.Http_Get_Bytes_Sign("street", delegate(JsonData jd)
            {
                JsonData mData = jd;
                JsonData mStreetData = mData["data"];
                StreetDataMgr.Instance.UpDataStreetData(mStreetData);
                StreetDataMgr.Instance.InitData(delegate
                {
                    StreetDataMgr.Instance.PhoneTriggerEvents();
                });
            }, delegate(string es) { }, 5);
        }
        else
        {
            StreetDataMgr.Instance.PhoneTriggerEvents();
        }
        // Refresh runs at once from cached role data; the network replies above arrive later.
        Refresh(null);
    }

    /// <summary>
    /// 打开通用资源UI-
    /// </summary>
    public static void OpenUI(Transform mPart)
    {
        // On first open the panel prefab is loaded and parented to mPart, and its own Awake sets
        // s_Instance. Later opens reuse the panel, move it to the end of mPart's children so it
        // draws over its siblings, and reload the head texture.
        if (s_Instance == null)
        {
            UIResourceLoadMgr.LoadUIPanel("UIRoleInfo", delegate(Object o, object[] args)
            {
                GameObject go = o as GameObject;
                go.transform.SetParent(mPart, false);
            });
        }
        else
        {
            s_Instance.transform.SetParent(mPart, false);
            s_Instance.transform.SetAsLastSibling();

            string strHead = string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head);
            UIResourceLoadMgr.LoadAsset_Texture(strHead, null, s_Instance.mRoleInfoGem.getRawImage(0));
        }
    }

    /// <summary>
    /// 静态实例
    /// </summary>
    public static UIRoleInfo Instance
    {
        get { return s_Instance; }
    }

    /// <summary>
    /// 进入UI刷新相关信息
    /// </summary>
    public void Refresh(object[] obj)
    {
        if (this.gameObject == null)
        {
            return;
        }
        // The level is the highest index whose ListLvM threshold the Money value reaches, scanning
        // down; with thresholds {0, 100, 500} and Money 250 the loop stops at i = 1 and shows
        // Lv.1, and it stays 0 if none is reached.
        Commons.by_S_VIPLv = 0;
        for (int i = Commons.ListLvM.Count - 1; i >= 0; i--)
        {
            if (GameMain.m_RoleData.BinaryData.Money >= Commons.ListLvM[i]) {
                Commons.by_S_VIPLv = (byte)i;
                break;
            }
        }

        // Text slots 0 to 3 hold gold, gems, name and level, in that order.
        mRoleInfoGem.getText(0).text = GameMain.m_RoleData.Gold.ToString();
        mRoleInfoGem.getText(1).text = GameMain.m_RoleData.Gem.ToString();

        mRoleInfoGem.getText(2).text = GameMain.m_RoleData.Name;
        mRoleInfoGem.getText(3).text ="Lv."+ Commons.by_S_VIPLv.ToString();

        string strHead = string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head);
        UIResourceLoadMgr.LoadAsset_Texture(strHead, null, mRoleInfoGem.getRawImage(0));
    }

    void OnDisable()
    {
        // Matches the two listeners added in OnEnable.
        EventManager.Instance.RemoveEventListener(EventID.RoleInfoChange, Refresh);
        EventManager.Instance.RemoveEventListener(EventID.PhoneNewEvent, OnPhoneNewEvent);
    }

    void OnDestroy()
    {
        // Clearing the static reference makes the next OpenUI load a fresh panel.
        s_Instance = null;
    }
}
