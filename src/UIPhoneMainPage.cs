/*
 * Drives a phone-style screen with four tab buttons on the left; each tab loads its own sub-panel
 * under a shared parent. Awake builds the tabs by cloning one template button. OnClickPageBtn
 * highlights the clicked tab, hides the panel held in mShowPageObj and opens the panel that
 * matches the tab's object name. Each panel is loaded on first use, kept in mAllPageDir and only
 * reactivated afterwards. Refresh loads trigger events and then chat messages from the server
 * before it opens the call tab, and it registers a clock for the status bar. Hide steps back from
 * an open chat to the role list, and otherwise tears the screen down.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PribeZa.UI;
using Utility;
using LitJson;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class UIPhoneMainPage : TTUIPage
{
    /// <summary>
    /// Root GetElement of the page. Children are looked up by index: getGameObject(0) is the tab
    /// template, getGameObject(1) is the close area, getRectTransform(0) holds the tab buttons,
    /// getRectTransform(1) is the parent of every sub-panel, and getGetElement(0) is the top status
    /// bar.
    /// </summary>
    private GetElement mGetElement;
    //预制数据
    private Dictionary<string, GameObject> mAllPageDir;
    /// <summary>
    /// Maps each tab's object name to its GetElement. The keys are fixed in Awake, and Refresh and
    /// RefreshPageBtnState look them up by the same literal strings, so a key renamed in one place
    /// must be renamed in all of them.
    /// </summary>
    private Dictionary<string, GetElement> mPageBtnDir;

    /// <summary>
    /// Tab button that is highlighted now. It is null before the first click and after ResetData,
    /// which lets OnClickPageBtn treat the next click as a new choice.
    /// </summary>
    private GameObject mchoicePageObj;
    /// <summary>
    /// Sub-panel that is visible now. Every panel refresh hides this object before it replaces it,
    /// and Hide compares it with the chat panel to decide whether to step back or close.
    /// </summary>
    private GameObject mShowPageObj;
    //Page 微聊
    private bool isVideoClick;

    //Page 电话    
    private List<StreetGirlInfo> mStreetNpcGirlInfos;
    /// <summary>
    /// Call-history rows collected from every page fetched so far. It is cleared, together with
    /// isMessageRegistrationToFinish, each time the history is reloaded from page 1.
    /// </summary>
    private List<PhoneMessageRegistrationVo> mPhoneMessageRegistrationVoVoList = new List<PhoneMessageRegistrationVo>();
    /// <summary>
    /// Set once the server returns a page with fewer than 30 rows. GetMessageRegistrationData then
    /// returns at once, which stops further paging.
    /// </summary>
    private bool isMessageRegistrationToFinish = false;
    /// <summary>
    /// Calls spent so far, taken from the address book response; CallPhone also raises it locally
    /// after a successful call.
    /// </summary>
    private int used_times;
    /// <summary>
    /// Call allowance from the address book response. RefreshPhoneLeavingsTimes and
    /// OnClickPhoneAddressListCall compare it with used_times.
    /// </summary>
    private int all_times;
    /// <summary>
    /// Gem price of an extra call, indexed by how far used_times has reached past all_times, with
    /// the index capped at 4. For example, with 5 allowed: 5 used gives index 0 (20 gems), 7 used
    /// gives index 2 (80 gems), and 20 used is capped to 320 gems.
    /// </summary>
    private int[] callPrice = new int[] { 20, 40, 80, 160, 320 };

    public UIPhoneMainPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        // Resource name that the page base uses to load this page's prefab.
        uiPath = "UIPhoneMainPage";
    }
    #region  对UI事件的相应函数
    /// <summary>
    /// Builds the four tabs. The template itself stays as the first tab, and three clones are made
    /// from it. Each tab shows one icon from its inner GetElement: the template shows icon 0, and
    /// each clone turns off icon 0 and turns on its own icon (1, 2 or 3).
    /// </summary>
    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mAllPageDir = new Dictionary<string, GameObject>();
        mPageBtnDir = new Dictionary<string, GetElement>();

        // A click on the close area calls Hide, which only steps back to the role list when a chat
        // is open.
        EventTriggerListener.GetListener(mGetElement.getGameObject(1)).onPointerClick += delegate (GameObject o)
        {
            Hide();
        };

        GameObject t_initPageBtnObj = mGetElement.getGameObject(0);
        // Object names act as tab identifiers: OnClickPageBtn switches on btn.name, so each name
        // must match a case there.
        t_initPageBtnObj.name = "tonghua";
        GetElement t_tongelement = t_initPageBtnObj.GetComponent<GetElement>();
        t_tongelement.getGetElement(0).getGameObject(0).SetActive(true);
        EventTriggerListener.GetListener(t_initPageBtnObj).onPointerClick += OnClickPageBtn;
        mPageBtnDir.Add("tonghua", t_tongelement);

        // The clone copies the template as it is at this point, icon 0 switched on included, so
        // each clone has to turn icon 0 off. Passing false to SetParent keeps the clone's local
        // layout values under the tab container.
        GameObject t_initPageBtnObj1 = GameObject.Instantiate<GameObject>(t_initPageBtnObj);
        t_initPageBtnObj1.name = "weiliao";
        t_initPageBtnObj1.transform.SetParent(mGetElement.getRectTransform(0), false);
        GetElement t_weiliaoelement = t_initPageBtnObj1.GetComponent<GetElement>();
        t_weiliaoelement.getText(0).text = "微聊";
        t_weiliaoelement.getGetElement(0).getGameObject(0).SetActive(false);
        t_weiliaoelement.getGetElement(0).getGameObject(1).SetActive(true);
        EventTriggerListener.GetListener(t_initPageBtnObj1).onPointerClick += OnClickPageBtn;
        mPageBtnDir.Add("weiliao", t_weiliaoelement);

        GameObject t_initPageBtnObj2 = GameObject.Instantiate<GameObject>(t_initPageBtnObj);
        t_initPageBtnObj2.name = "shoucang";
        t_initPageBtnObj2.transform.SetParent(mGetElement.getRectTransform(0), false);
        GetElement t_shoucangelement = t_initPageBtnObj2.GetComponent<GetElement>();
        t_shoucangelement.getText(0).text = "收藏";
        t_shoucangelement.getGetElement(0).getGameObject(2).SetActive(true);
        t_shoucangelement.getGetElement(0).getGameObject(0).SetActive(false);
        EventTriggerListener.GetListener(t_initPageBtnObj2).onPointerClick += OnClickPageBtn;
        mPageBtnDir.Add("shoucang", t_shoucangelement);


        GameObject t_initPageBtnObj3 = GameObject.Instantiate<GameObject>(t_initPageBtnObj);
        t_initPageBtnObj3.name = "bangzhu";
        t_initPageBtnObj3.transform.SetParent(mGetElement.getRectTransform(0), false);
        GetElement t_bangzhuelement = t_initPageBtnObj3.GetComponent<GetElement>();
        t_bangzhuelement.getText(0).text = "帮助";
        t_bangzhuelement.getGetElement(0).getGameObject(3).SetActive(true);
        t_bangzhuelement.getGetElement(0).getGameObject(0).SetActive(false);
        EventTriggerListener.GetListener(t_initPageBtnObj3).onPointerClick += OnClickPageBtn;
        mPageBtnDir.Add("bangzhu", t_bangzhuelement);
    }

    void OnPhoneNewEvent(object[] obj)
    {
        // Only the tab badges change when the event fires; the event arguments are not used.
        RefreshPageBtnState();
    }

    /// <summary>
    /// 左边按钮
    /// </summary>
    /// <param name="btn"></param>
    void OnClickPageBtn(GameObject btn)
    {
        // A second click on the tab that is already highlighted returns here, so its panel is not
        // reloaded. ResetData clears mchoicePageObj so that Refresh can reopen the call tab on the
        // next show.
        if (mchoicePageObj != null && mchoicePageObj == btn)
        {
            return;
        }


        // Restores the previous tab to its normal look: child 0 is the normal state and child 1
        // the selected state.
        if (mchoicePageObj != null)
        {
            GetElement t_lastelement = mchoicePageObj.GetComponent<GetElement>();
            t_lastelement.getGameObject(0).SetActive(true);
            t_lastelement.getGameObject(1).SetActive(false);
        }
        // The old panel is hidden and mShowPageObj is cleared before the Init call, because Init
        // may load its panel asynchronously and sets mShowPageObj only once its data is ready.
        if (mShowPageObj != null)
        {
            mShowPageObj.SetActive(false);
        }
        mShowPageObj = null;
        mchoicePageObj = btn;
        GetElement t_curelement = mchoicePageObj.GetComponent<GetElement>();
        t_curelement.getGameObject(0).SetActive(false);
        t_curelement.getGameObject(1).SetActive(true);

        // Chooses the panel by the names given in Awake. An unknown name still highlights the tab
        // but opens nothing.
        switch (btn.name)
        {
            case "tonghua":
                InitPhoneCallPage();
                break;
            case "weiliao":
                IntNpcRoleListPage();
                break;
            case "shoucang":
                InitPhoneCollectPage();
                break;
            case "bangzhu":
                InitPhoneHelpPage();
                break;

            default:
                break;
        }
    }

    void RefreshTopSystem()
    {
        // The clock may fire after the page object is gone. In that case the clock and the phone
        // event listener are removed, so they stop calling into this page.
        if (gameObject == null)
        {
            ClockTools.Remove("RefreshTopSystemClock");
            EventManager.Instance.RemoveEventListener(EventID.PhoneNewEvent, OnPhoneNewEvent);
            return;
        }
        GetElement t_topElement = mGetElement.getGetElement(0);
        // Battery level comes as 0 to 100 and is scaled to a fill amount. For example, 45 gives a
        // fill of 0.45 and the label "45%".
        int t_batteryState = ManagerScript.Instance.MonitorBatteryState();//0--100
        t_topElement.getImage(0).fillAmount = t_batteryState / 100F;
        t_topElement.getText(2).text = t_batteryState + "%";

        DateTime t_datenow = DateTime.Now;
        // The period label is chosen by the hour (12 and later gives the second label), and the
        // clock text uses 24-hour "HH:mm". For example, 14:05 shows the second label and "14:05".
        if (t_datenow.Hour >= 12)
        {
            t_topElement.getText(0).text = "下午";
        }
        else
        {
            t_topElement.getText(0).text = "上午";
        }
        t_topElement.getText(1).text = t_datenow.ToString("HH:mm");

        // Signal strength picks the icon. At -50 or higher, children 0 and 2 end up on and child 1
        // off. From -70 up to -51, only child 0 ends up on. Below -70 on a local-area connection,
        // children 0 and 1 are on. Otherwise only child 0 is turned off. In each branch the later
        // SetActive on child 2 is the one that holds.
        int t_WifiSignalStrength = ManagerScript.Instance.GetWifiSignalStrength();
        if (t_WifiSignalStrength >= -50)
        {
            t_topElement.getGameObject(0).SetActive(true);

            t_topElement.getGameObject(1).SetActive(false);
            t_topElement.getGameObject(2).SetActive(false);

            t_topElement.getGameObject(2).SetActive(true);
        }
        else if (t_WifiSignalStrength >= -70 && t_WifiSignalStrength < -50)
        {
            t_topElement.getGameObject(0).SetActive(true);

            t_topElement.getGameObject(1).SetActive(false);
            t_topElement.getGameObject(2).SetActive(true);

            t_topElement.getGameObject(2).SetActive(false);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            t_topElement.getGameObject(0).SetActive(true);

            t_topElement.getGameObject(1).SetActive(true);
            t_topElement.getGameObject(2).SetActive(false);

            t_topElement.getGameObject(2).SetActive(false);
        }
        else
        {
            t_topElement.getGameObject(0).SetActive(false);
        }
    }
    #endregion


    #region  View处理函数
    public override void Refresh()
    {
        // The guide tip is shown only while the "mobile_new" guide is not marked done.
        bool t_isguide = MonoSingletion<GuideManager>.Instance.IsGuide("mobile_new");
        if (t_isguide == false)
        {
            ShowPage<UIStreetGuideTipsNotice>(GuideTypeEnum.phoneOpen);
        }
        // Street data is requested only when the clothes dictionary is empty, and a failed request
        // is ignored.
        if (StreetDataMgr.Instance.MClothesDir.Count <= 0)
        {
            NetLinkerManager.Http_Get_Bytes_Sign("street",
              delegate (JsonData jd)
              {
                  JsonData t_datajd = jd["data"];
                  StreetDataMgr.Instance.UpDataStreetData(t_datajd);
              },
              delegate (string es)
              {

              }, 5);
        }

        // The listener is added on every Refresh; Hide and RefreshTopSystem remove it.
        EventManager.Instance.AddEventListener(EventID.PhoneNewEvent, OnPhoneNewEvent);

        // Two requests run one after the other: trigger events first, then chat messages. The
        // badges are set and the call tab is opened only after both succeed, and a failure at
        // either step hides the page.
        NetLinkerManager.Http_Get_Bytes_Sign("mobile/trigger_events",
          delegate (JsonData jd)
          {
              StreetDataMgr.Instance.UpDataPhoneNpcRoleVoDirMessageState(jd["data"]);
              NetLinkerManager.Http_Get_Bytes_Sign("mobile/wechat_messages",
                delegate (JsonData mjd)
                {
                    List<PhoneChatVo> t_phoneChatVoList = JsonMapper.ToObject<List<PhoneChatVo>>(JsonMapper.ToJson(mjd["data"]));
                    StreetDataMgr.Instance.UpDataPhoneNpcRoleVoDirMessages(t_phoneChatVoList);
                    RefreshPageBtnState();
                    // Goes through OnClickPageBtn so the call tab is highlighted the same way as
                    // by a user click.
                    OnClickPageBtn(mPageBtnDir["tonghua"].gameObject);
                },
                delegate (string ee)
                {
                    Hide();
                }, 5);
          },
          delegate (string e)
          {
              Hide();
          }, 5);

        // Registers RefreshTopSystem with ClockTools under a fixed name, so Hide and
        // RefreshTopSystem can remove it by that name.
        ClockTools.Add("RefreshTopSystemClock", (object o) =>
        {
            RefreshTopSystem();
        }, 30f);
    }

    void RefreshPageBtnState()
    {
        // Returns at once when the page object is gone, because the event can still arrive after
        // that.
        if (gameObject == null)
        {
            return;
        }
        // Child 2 of a tab is its badge. The chat tab's badge follows IsPhoneNewMessage and the
        // call tab's badge follows IsMissedCall.
        mPageBtnDir["weiliao"].getGameObject(2).SetActive(StreetDataMgr.Instance.IsPhoneNewMessage());
        if (StreetDataMgr.Instance.IsMissedCall())
        {
            mPageBtnDir["tonghua"].getGameObject(2).SetActive(true);
        }
        else
        {
            mPageBtnDir["tonghua"].getGameObject(2).SetActive(false);
        }
    }

    #region 微聊

    void IntNpcRoleListPage(bool isReturn = false)
    {
        // On first use the panel is loaded, cached and placed under the shared parent. Both paths
        // call InitData before they fill the list, and they pass isReturn through so that Hide can
        // return here without resetting the scroll.
        if (!mAllPageDir.ContainsKey("phoneRoleListPage"))
        {
            UIResourceLoadMgr.LoadUIPanel("phoneRoleListPage", delegate (UnityEngine.Object o, object[] arg)
            {
                GameObject t_obj = o as GameObject;
                mAllPageDir.Add("phoneRoleListPage", t_obj);
                t_obj.transform.SetParent(mGetElement.getRectTransform(1), false);
                StreetDataMgr.Instance.InitData(delegate
                {
                    RefreshRoleListPage(isReturn);
                });
            });
        }
        else
        {
            mAllPageDir["phoneRoleListPage"].SetActive(true);
            StreetDataMgr.Instance.InitData(delegate
            {
                RefreshRoleListPage(isReturn);
            });
        }
    }
    void RefreshRoleListPage(bool isReturn = false)
    {
        if (mShowPageObj != null)
        {
            mShowPageObj.SetActive(false);
        }
        // Takes the roles from the dictionary's values at this moment, in the order the dictionary
        // enumerates them.
        List<PhoneNpcRoleVo> mPhoneNpcRoleVoList = StreetDataMgr.Instance.PhoneNpcRoleVoDir.Values.ToList();
        GetElement t_getgem = mAllPageDir["phoneRoleListPage"].GetComponent<GetElement>();
        mShowPageObj = mAllPageDir["phoneRoleListPage"];
        LoopVerticalScrollRect mLoopVerticalScrollRect = t_getgem.getRectTransform(0).GetComponent<LoopVerticalScrollRect>();
        // A normal open restarts the list at row 0. A return from a chat (isReturn true) keeps the
        // cells where they were.
        if (!isReturn)
        {
            mLoopVerticalScrollRect.RefillCells(0);
        }
        // Fills one visible row: the role's head icon and name, plus a preview and time taken from
        // the role's last message.
        mLoopVerticalScrollRect.mProvideDataCallFun = delegate (Transform itemtransform, int idx)
        {
            if (itemtransform == null || idx < 0 || idx > mPhoneNpcRoleVoList.Count)
            {
                return;
            }

            GetElement itemGem = itemtransform.GetComponent<GetElement>();
            PhoneNpcRoleVo itemData = mPhoneNpcRoleVoList[idx];
            RoleDressAttr itemRoleDressAttr = StreetDataMgr.Instance.GetRoleDressAttrByRoleID(itemData.npc_id);
            UIResourceLoadMgr.LoadAsset_Texture(itemRoleDressAttr.MainHeadIcon, null, itemGem.getRawImage(0));

            itemGem.getText(0).text = itemRoleDressAttr.Name;

            PhoneChatVo t_phoneChatVo = itemData.GetLastPhoneChatVo();
            if (t_phoneChatVo == null)
            {
                itemGem.getText(1).text = string.Empty;
                itemGem.getText(2).text = string.Empty;
            }
            else
            {
                // message_type 1 is shown as a video placeholder and 3 as an image placeholder;
                // any other type shows the message content. The chat panel uses the same codes (0
                // text, 1 video, 3 image).
                if (t_phoneChatVo.message_type == 1)
                {
                    itemGem.getText(1).text = "[视频]";
                }
                else if (t_phoneChatVo.message_type == 3)
                {
                    itemGem.getText(1).text = "[图片]";
                }
                else
                {
                    itemGem.getText(1).text = t_phoneChatVo.content;
                }
                itemGem.getText(2).text = t_phoneChatVo.GetChatTime();
            }
            // Children 0 and 2 of the row both follow the role's unread flag.
            itemGem.getGameObject(0).SetActive(itemData.isNewMessage);
            itemGem.getGameObject(2).SetActive(itemData.isNewMessage);

            // The handler is removed before it is added, so a row that is filled more than once
            // still holds only one handler.
            SimpleEventTriggerListener.GetListener(itemGem.getGameObject(1)).onPointerClick -= OnClickNpcRole;
            SimpleEventTriggerListener.GetListener(itemGem.getGameObject(1)).onPointerClick += OnClickNpcRole;

            // Stores the role on the row so that OnClickNpcRole can read it back with
            // getObject(0).
            itemGem.setObject(new object[] { itemData });
        };
        mLoopVerticalScrollRect.totalCount = mPhoneNpcRoleVoList.Count;
        mLoopVerticalScrollRect.RefreshCells();
    }

    void OnClickNpcRole(GameObject obj)
    {
        GetElement t_getgobj = obj.GetComponent<GetElement>();
        PhoneNpcRoleVo t_choicePhoneNpcRoleVo = t_getgobj.getObject(0) as PhoneNpcRoleVo;
        // For an unread role, a read notice is posted with no callbacks, and the flag is cleared
        // locally at once without waiting for the server. The row's dot and the tab badges are
        // then updated.
        if (t_choicePhoneNpcRoleVo.isNewMessage)
        {
            WWWForm t_form = new WWWForm();
            t_form.AddField("npc_id", t_choicePhoneNpcRoleVo.npc_id);
            NetLinkerManager.Http_Post_Bytes_Sign("mobile/wechat_messages/read", t_form, null, null, 5);
            StreetDataMgr.Instance.GetPhoneNpcRoleVoByNpcId(t_choicePhoneNpcRoleVo.npc_id).isNewMessage = false;

            t_getgobj.getGameObject(0).SetActive(false);
            RefreshPageBtnState();
        }

        Debug.Log("-----------------ChoiceRole:" + t_choicePhoneNpcRoleVo.npc_id);
        InitChatPage(t_choicePhoneNpcRoleVo);
    }

    void InitChatPage(PhoneNpcRoleVo itemData)
    {
        // Loads the chat panel once and caches it. Later opens only reactivate it before they
        // refill it.
        if (!mAllPageDir.ContainsKey("phoneChatListPage"))
        {
            UIResourceLoadMgr.LoadUIPanel("phoneChatListPage", delegate (UnityEngine.Object o, object[] arg)
            {
                GameObject t_obj = o as GameObject;
                mAllPageDir.Add("phoneChatListPage", t_obj);
                t_obj.transform.SetParent(mGetElement.getRectTransform(1), false);

                RefreshChatPage(itemData);
            });
        }
        else
        {
            mAllPageDir["phoneChatListPage"].SetActive(true);
            RefreshChatPage(itemData);
        }
    }

    void RefreshChatPage(PhoneNpcRoleVo mPhoneNpcRoleVo)
    {
        if (mShowPageObj != null)
        {
            mShowPageObj.SetActive(false);
        }
        // Resets the video guard so that a video in this chat can be clicked even if an earlier
        // click was left pending.
        isVideoClick = false;
        List<PhoneChatVo> mPhoneChatVoList = new List<PhoneChatVo>();
        // The rows are bound to the role's own message list, so any later change to that list
        // shows up here.
        mPhoneChatVoList = mPhoneNpcRoleVo.mPhoneChatVoList;
        GetElement t_getgem = mAllPageDir["phoneChatListPage"].GetComponent<GetElement>();
        mShowPageObj = mAllPageDir["phoneChatListPage"];
        LoopVerticalScrollRect mLoopVerticalScrollRect = t_getgem.getRectTransform(0).GetComponent<LoopVerticalScrollRect>();
        RectTransform childTrans = t_getgem.getRectTransform(1);
        // Content height is set to 0 so that the check further down can see when the layout has
        // grown it.
        childTrans.sizeDelta = new Vector2(childTrans.sizeDelta.x, 0);
        // The whole chat is with one NPC, so one head icon serves every row.
        RoleDressAttr itemRoleDressAttr = StreetDataMgr.Instance.GetRoleDressAttrByRoleID(mPhoneNpcRoleVo.npc_id);

        mLoopVerticalScrollRect.mProvideDataCallFun = delegate (Transform itemtransform, int idx)
        {
            if (itemtransform == null || idx < 0 || idx >= mPhoneChatVoList.Count)
            {
                return;
            }

            GetElement itemGem = itemtransform.GetComponent<GetElement>();
            PhoneChatVo itemData = mPhoneChatVoList[idx];

            UIResourceLoadMgr.LoadAsset_Texture(itemRoleDressAttr.MainHeadIcon, null, itemGem.getRawImage(0));
            // Child 3 is a time header. It shows on the first row and on any row whose GetChatTime
            // text differs from the row before it. For example, three messages with the same time
            // text show one header.
            if (idx > 0)
            {
                int t_topIdx = idx - 1;
                PhoneChatVo t_topVo = mPhoneChatVoList[t_topIdx];
                if (t_topVo.GetChatTime().Equals(itemData.GetChatTime()))
                {
                    itemGem.getGameObject(3).SetActive(false);
                }
                else
                {
                    itemGem.getGameObject(3).SetActive(true);
                    itemGem.getText(0).text = itemData.GetChatTime();
                }

            }
            else
            {
                itemGem.getGameObject(3).SetActive(true);
                itemGem.getText(0).text = itemData.GetChatTime();
            }


            // Text message. Text taller than 30 makes the bubble 564 wide and adds the extra
            // height to the bubble and the row. For example, a preferred height of 72 adds 42: the
            // bubble becomes 564×130 and the row 199. Shorter text gets a bubble of its text width
            // + 20 by 88, and a row of 157.
            if (itemData.message_type == 0)
            {
                itemGem.getGameObject(0).SetActive(true);
                itemGem.getGameObject(1).SetActive(false);
                itemGem.getGameObject(4).SetActive(false);

                itemGem.getText(1).text = itemData.content;

                float t_preferredHeight = itemGem.getText(1).preferredHeight;
                RectTransform t_contentText = itemGem.getRectTransform(1);
                float t_addHeight = 0;
                if (t_preferredHeight > 30)
                {
                    t_addHeight = t_preferredHeight - 30;
                    t_contentText.sizeDelta = new Vector2(564, 88 + t_addHeight);
                    itemGem.getRectTransform(0).sizeDelta = new Vector2(itemGem.getRectTransform(0).sizeDelta.x, 88 + t_addHeight);
                }
                else
                {
                    t_contentText.sizeDelta = new Vector2(itemGem.getText(1).preferredWidth + 20, 88);
                    itemGem.getRectTransform(0).sizeDelta = new Vector2(itemGem.getRectTransform(0).sizeDelta.x, 88);
                }

                itemtransform.GetComponent<LayoutElement>().preferredHeight = 157 + t_addHeight;
            }
            else if (itemData.message_type == 1)
            {
                itemGem.getGameObject(0).SetActive(false);
                itemGem.getGameObject(1).SetActive(true);
                itemGem.getGameObject(4).SetActive(false);
                itemtransform.GetComponent<LayoutElement>().preferredHeight = 273;
                UIResourceLoadMgr.LoadAsset_Texture(itemData.mv_image_name, null, itemGem.getRawImage(1));

                SimpleEventTriggerListener.GetListener(itemGem.getGameObject(2)).onPointerClick -= OnClickMessageVideo;
                SimpleEventTriggerListener.GetListener(itemGem.getGameObject(2)).onPointerClick += OnClickMessageVideo;
            }
            else if (itemData.message_type == 3)
            {
                itemGem.getGameObject(0).SetActive(false);
                itemGem.getGameObject(1).SetActive(false);
                itemGem.getGameObject(4).SetActive(true);
                // Image message. The row height is set only after the texture loads, from its
                // native height: 204 + (height − 128). For example, an image 300 high gives a row
                // of 376.
                UIResourceLoadMgr.LoadAsset_Texture(itemData.image_name, delegate (object o)
                {
                    itemGem.getRawImage(2).SetNativeSize();
                    itemtransform.GetComponent<LayoutElement>().preferredHeight = 204 + (itemGem.getRawImage(2).rectTransform.sizeDelta.y - 128);
                }, itemGem.getRawImage(2));
            }


            itemGem.setObject(new object[] { itemData });
            // The row name is its index. OnClickMessageVideo reads the message from this
            // GetElement two levels above the play button.
            itemGem.gameObject.name = idx.ToString();
        };
        mLoopVerticalScrollRect.totalCount = mPhoneChatVoList.Count;
        mLoopVerticalScrollRect.RefillCells(0);

        // Only when there are messages, a named clock checks the content height until layout has
        // given it a positive value. It then removes itself and refills from the end, so the
        // newest messages are in view.
        if (mPhoneChatVoList.Count > 0)
        {
            ClockTools.Add("mLoopVerticalScrollRectClock", (o) =>
            {
                if (childTrans.rect.size.y > 0)
                {
                    ClockTools.Remove("mLoopVerticalScrollRectClock");
                    Debug.Log("----------");
                    mLoopVerticalScrollRect.RefillCellsFromEnd(0);
                }
            }, 0.1f, -1f);
        }
    }

    void OnClickMessageVideo(GameObject obj)
    {
        // isVideoClick blocks repeated clicks until the delayed step runs; RefreshChatPage and
        // ResetData also clear it.
        if (isVideoClick)
        {
            return;
        }
        isVideoClick = true;
        GetElement t_getgem = obj.transform.parent.parent.GetComponent<GetElement>();
        PhoneChatVo itemData = t_getgem.getObject(0) as PhoneChatVo;

        // Plays a particle effect at anchor rect 5 of the row and a button sound. After the
        // ClockTools delay (1.5f), it downloads the video and then opens the small video page with
        // it.
        GameObject t_video = GameObject.Instantiate(Resources.Load("videoPlayEffect")) as GameObject;
        t_video.transform.SetParent(t_getgem.getRectTransform(5));
        t_video.transform.position = t_getgem.getRectTransform(5).position;
        t_video.transform.localScale = Vector3.one;
        ParticleSystem ps = t_video.GetComponent<ParticleSystem>();
        ps.Play();

        ClockTools.Add("OnClickCollectPhoneVideoClock", (o) =>
        {
            isVideoClick = false;
            MonoSingletion<DownLoadManager>.Instance.DownLoad(itemData.mv_name, DownLoadTypeEm.Video, true, delegate (string ss)
            {
                ShowPage<UIPhoneSmallVideoPage>(itemData.mv_name);
            });
        }, 1.5f, -1f, 0f, 1);
        MainAudioSources.Instance.PlayEffectSound(eButtons.begin);
    }
    #endregion

    #region 电话
    void InitPhoneCallPage()
    {
        // The two toggle listeners are wired only on the first load, so they are never added
        // twice. Toggle 2 shows the address list. Toggle 3 reloads the call history from page 1.
        if (!mAllPageDir.ContainsKey("phoneCallPage"))
        {
            UIResourceLoadMgr.LoadUIPanel("phoneCallPage", delegate (UnityEngine.Object o, object[] arg)
            {
                GameObject t_obj = o as GameObject;
                mAllPageDir.Add("phoneCallPage", t_obj);
                t_obj.transform.SetParent(mGetElement.getRectTransform(1), false);
                GetElement t_getgem = t_obj.GetComponent<GetElement>();
                t_getgem.getRectTransform(2).GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool istrue)
                {
                    if (istrue)
                    {
                        RefreshPhoneAddressListPage();
                    }
                });
                t_getgem.getRectTransform(3).GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool istrue)
                {
                    if (istrue)
                    {
                        mPhoneMessageRegistrationVoVoList.Clear();
                        isMessageRegistrationToFinish = false;
                        GetMessageRegistrationData(1);
                    }
                });

                RefreshPhoneCallPage();
            });
        }
        else
        {
            mAllPageDir["phoneCallPage"].SetActive(true);
            RefreshPhoneCallPage();
        }
    }

    void RefreshPhoneCallPage()
    {
        // The address book is fetched first, so the counts and the NPC list are current before
        // either view is shown.
        GetServerDatePhoneAddressList(delegate
        {
            RefreshPhoneLeavingsTimes();
            if (mShowPageObj != null)
            {
                mShowPageObj.SetActive(false);
            }
            mShowPageObj = mAllPageDir["phoneCallPage"];

            // A missed call opens the history view, and otherwise the address list opens. Unity's
            // Toggle invokes onValueChanged only when the value changes, so when the wanted toggle
            // is already on, the view is reloaded here directly.
            if (StreetDataMgr.Instance.IsMissedCall())
            {
                //未接电话页面
                if (mAllPageDir["phoneCallPage"].GetComponent<GetElement>().getRectTransform(3).GetComponent<Toggle>().isOn)
                {
                    mPhoneMessageRegistrationVoVoList.Clear();
                    isMessageRegistrationToFinish = false;
                    GetMessageRegistrationData(1);
                }
                mAllPageDir["phoneCallPage"].GetComponent<GetElement>().getRectTransform(3).GetComponent<Toggle>().isOn = true;
            }
            else
            {
                //电话列表页面
                if (mAllPageDir["phoneCallPage"].GetComponent<GetElement>().getRectTransform(2).GetComponent<Toggle>().isOn)
                {
                    RefreshPhoneAddressListPage();
                }
                mAllPageDir["phoneCallPage"].GetComponent<GetElement>().getRectTransform(2).GetComponent<Toggle>().isOn = true;
            }
        });
    }

    void GetServerDatePhoneAddressList(DELE_VOID mCall)
    {
        // Parses the call allowance, the calls used and the server NPC list, then runs mCall. No
        // error callback is given, so after a failed request mCall does not run.
        NetLinkerManager.Http_Get_Bytes_Sign("mobile/address_book",
          delegate (JsonData jd)
          {
              JsonData t_datejd = jd["data"];

              all_times = int.Parse(t_datejd["all_times"].ToString());
              used_times = int.Parse(t_datejd["used_times"].ToString());

              string t_jsonstr = JsonMapper.ToJson(t_datejd["npc"]);
              mStreetNpcGirlInfos = JsonMapper.ToObject<List<StreetGirlInfo>>(t_jsonstr);

              mCall();
          },
          null, 5);
    }

    void GetServerDatePhoneMessageList(DELE_VOID mCall = null)
    {
        // Replaces the chat messages in StreetDataMgr and runs mCall if one was passed.
        NetLinkerManager.Http_Get_Bytes_Sign("mobile/wechat_messages",
         delegate (JsonData mjd)
         {
             List<PhoneChatVo> mPhoneChatVoList = JsonMapper.ToObject<List<PhoneChatVo>>(JsonMapper.ToJson(mjd["data"]));

             StreetDataMgr.Instance.UpDataPhoneNpcRoleVoDirMessages(mPhoneChatVoList);
             if (mCall != null)
             {

                 mCall();
             }
         },
         null, 5);
    }

    void RefreshPhoneLeavingsTimes()
    {
        // Remaining calls never show below 0. For example, 5 allowed and 7 used gives "0/5".
        int t_len = all_times - used_times < 0 ? 0 : all_times - used_times;
        mAllPageDir["phoneCallPage"].GetComponent<GetElement>().getText(0).text = string.Format("剩余通话次数：{0}/{1}次", t_len, all_times);
    }


    void GetMessageRegistrationData(int page)
    {
        // Pages hold 30 rows. Once a short page has arrived, further requests stop until the flag
        // is reset.
        if (isMessageRegistrationToFinish)
        {
            return;
        }
        LogManager.Log("正在获取第：" + page);
        WWWForm t_form = new WWWForm();
        t_form.AddField("page", page);
        NetLinkerManager.Http_Post_Bytes_Sign("mobile/call_history", t_form,
          delegate (JsonData jd)
          {
              JsonData t_datajd = jd["data"];
              if (t_datajd.Count < 30)
              {
                  isMessageRegistrationToFinish = true;
              }
              List<PhoneMessageRegistrationVo> mPhoneMessageRegistrationVoVoListS = JsonMapper.ToObject<List<PhoneMessageRegistrationVo>>(JsonMapper.ToJson(t_datajd));
              LogManager.Log("--------数据加入前：" + mPhoneMessageRegistrationVoVoList.Count);
              mPhoneMessageRegistrationVoVoList.AddRange(mPhoneMessageRegistrationVoVoListS);
              LogManager.Log("--------数据加入后：" + mPhoneMessageRegistrationVoVoList.Count);
              // Page 1 resets the scroll to the top. Later pages keep the user's position while
              // the list grows.
              if (page == 1)
              {
                  RefreshPhoneMessageRegistrationPage(true);
              }
              else
              {
                  RefreshPhoneMessageRegistrationPage(false);
              }
          },
          null, 5);
    }

    void RefreshPhoneMessageRegistrationPage(bool isRefillCells = true)
    {
        GetElement t_getgem = mAllPageDir["phoneCallPage"].GetComponent<GetElement>();
        // Child 0 is the history container and child 1 the address list container, so this
        // switches to history.
        t_getgem.getGameObject(0).SetActive(true);
        t_getgem.getGameObject(1).SetActive(false);

        LoopVerticalScrollRect mLoopVerticalScrollRect = t_getgem.getRectTransform(0).GetComponent<LoopVerticalScrollRect>();
        if (isRefillCells)
        {
            mLoopVerticalScrollRect.RefillCells(0);
        }

        // One cell more than there are rows is requested (see totalCount below). When the list
        // asks for that extra index, this branch drops the extra cell and requests the next page,
        // computed as count / 30 + 1. For example, 60 rows lead to a request for page 3.
        mLoopVerticalScrollRect.mProvideDataCallFun = delegate (Transform itemtransform, int idx)
        {
            if (itemtransform == null || idx < 0 || idx >= mPhoneMessageRegistrationVoVoList.Count)
            {
                mLoopVerticalScrollRect.totalCount = mPhoneMessageRegistrationVoVoList.Count;
                mLoopVerticalScrollRect.RefreshCells();
                int t_page = mPhoneMessageRegistrationVoVoList.Count / 30 + 1;
                GetMessageRegistrationData(t_page);
                return;
            }

            GetElement itemGem = itemtransform.GetComponent<GetElement>();
            PhoneMessageRegistrationVo itemData = mPhoneMessageRegistrationVoVoList[idx];

            RoleDressAttr itemRoleDressAttr = StreetDataMgr.Instance.GetRoleDressAttrByRoleID(itemData.npc_id);
            itemGem.getText(0).text = itemRoleDressAttr.Name;
            // created_at is parsed with DateTime.Parse and shown as "yyyy.MM.dd HH:mm".
            itemGem.getText(3).text = DateTime.Parse(itemData.created_at).ToString("yyyy.MM.dd HH:mm");
            if (itemData.call_type == "answer")
            {
                itemGem.getText(2).text = "已接电话";
            }
            else if (itemData.call_type == "missed_call")
            {
                itemGem.getText(2).text = "<color=#FF0000FF>未接电话</color>";
            }
            else if (itemData.call_type == "call")
            {
                itemGem.getText(2).text = "已拨电话";
            }
            else if (itemData.call_type == "callback")
            {
                itemGem.getText(2).text = "回拨电话";
            }
            itemGem.getText(1).text = itemData.site;
            // Only missed calls stay in color and can be tapped to call back. Any other row is
            // grayed and loses the handler, which also matters when a cell is filled again.
            if (itemData.call_type == "missed_call")
            {
                itemtransform.GetComponent<SetGray>().SetGrayBy(false);
                SimpleEventTriggerListener.GetListener(itemGem.getGameObject(0)).onPointerClick -= OnClickMessageRegistrationCall;
                SimpleEventTriggerListener.GetListener(itemGem.getGameObject(0)).onPointerClick += OnClickMessageRegistrationCall;
            }
            else
            {
                itemtransform.GetComponent<SetGray>().SetGrayBy(true);
                SimpleEventTriggerListener.GetListener(itemGem.getGameObject(0)).onPointerClick -= OnClickMessageRegistrationCall;
            }
            UIResourceLoadMgr.LoadAsset_Texture(itemRoleDressAttr.MainHeadIcon, null, itemGem.getRawImage(0));
            itemGem.setObject(new object[] { itemData });
        };
        // The +1 adds the extra cell whose request triggers loading the next page. When paging has
        // finished, the fetch returns at once, so no more cells are added.
        mLoopVerticalScrollRect.totalCount = mPhoneMessageRegistrationVoVoList.Count + 1;
        mLoopVerticalScrollRect.RefreshCells();
    }

    void OnClickMessageRegistrationCall(GameObject obj)
    {
        // Reads the history row from the GetElement of the clicked object's parent.
        GetElement t_getgem = obj.transform.parent.GetComponent<GetElement>();
        PhoneMessageRegistrationVo itemData = t_getgem.getObject(0) as PhoneMessageRegistrationVo;

        WWWForm t_form = new WWWForm();
        t_form.AddField("record_id", itemData.id);
        NetLinkerManager.Http_Post_Bytes_Sign("mobile/recall", t_form,
          delegate (JsonData jd)
          {
              JsonData t_datejd = jd["data"];

              int t_event_id = int.Parse(t_datejd["event_id"].ToString());
              // After a successful recall, the call page opens with the event, NPC and clothes ids
              // from the response. When that page hides, the address book, the messages and the
              // history from page 1 are loaded again.
              ShowPage<UIPhoneCallPage>(new PhoneCallVo() { event_id = t_event_id, npc_id = itemData.npc_id, clothes_id = int.Parse(t_datejd["clothes_id"].ToString()) });
              GetPage<UIPhoneCallPage>().mHindCall = delegate (object o)
              {
                  GetServerDatePhoneAddressList(delegate
                  {
                      GetServerDatePhoneMessageList();
                      mPhoneMessageRegistrationVoVoList.Clear();
                      isMessageRegistrationToFinish = false;
                      GetMessageRegistrationData(1);
                  });
              };
          },
          null, 5);
    }

    bool IsContains(int gid)
    {
        // Linear search of the server NPC list by girlid. The address book must have loaded first,
        // because the list is null until then.
        for (int i = 0; i < mStreetNpcGirlInfos.Count; i++)
        {
            if (mStreetNpcGirlInfos[i].girlid == gid)
            {
                return true;
            }
        }
        return false;
    }

    void RefreshPhoneAddressListPage()
    {
        // Server NPCs come first, and local NPCs not already in that list are appended after them.
        // The server entries stay in color; the appended ones are grayed.
        Dictionary<int, StreetGirlInfo> t_dir = StreetDataMgr.Instance.MNpcGirlInfoDir;
        List<StreetGirlInfo> t_leftlist = new List<StreetGirlInfo>();
        t_leftlist.AddRange(mStreetNpcGirlInfos);
        foreach (var item in t_dir)
        {
            if (!IsContains(item.Value.girlid))
            {
                t_leftlist.Add(item.Value);
            }
        }

        GetElement t_getgem = mAllPageDir["phoneCallPage"].GetComponent<GetElement>();
        t_getgem.getGameObject(0).SetActive(false);
        t_getgem.getGameObject(1).SetActive(true);
        LoopVerticalScrollRect mLoopVerticalScrollRect = t_getgem.getRectTransform(1).GetComponent<LoopVerticalScrollRect>();
        mLoopVerticalScrollRect.RefillCells(0);

        mLoopVerticalScrollRect.mProvideDataCallFun = delegate (Transform itemtransform, int idx)
        {
            if (itemtransform == null || idx < 0 || idx >= t_leftlist.Count)
            {
                return;
            }
            GetElement itemGem = itemtransform.GetComponent<GetElement>();
            StreetGirlInfo itemData = t_leftlist[idx];

            RoleDressAttr itemRoleDressAttr = StreetDataMgr.Instance.GetRoleDressAttrByRoleID(itemData.girlid);
            itemGem.getText(0).text = itemRoleDressAttr.Name;
            itemGem.getText(1).text = itemData.felling + "/" + itemData.fellingfull;
            // The affection slider is felling / fellingfull; for example, 30 of 120 gives 0.25.
            itemGem.getRectTransform(0).GetComponent<Slider>().value = (float)itemData.felling / (float)itemData.fellingfull;
            UIResourceLoadMgr.LoadAsset_Texture(itemRoleDressAttr.MainHeadIcon, null, itemGem.getRawImage(0));

            SimpleEventTriggerListener.GetListener(itemGem.getGameObject(0)).onPointerClick -= OnClickPhoneAddressListCall;
            SimpleEventTriggerListener.GetListener(itemGem.getGameObject(0)).onPointerClick += OnClickPhoneAddressListCall;

            itemGem.setObject(new object[] { itemData });

            if (!mStreetNpcGirlInfos.Contains(itemData))
            {
                itemtransform.GetComponent<SetGray>().SetGrayBy(true);
            }
            else
            {
                itemtransform.GetComponent<SetGray>().SetGrayBy(false);
            }
        };
        mLoopVerticalScrollRect.totalCount = t_leftlist.Count;
        mLoopVerticalScrollRect.RefreshCells();
    }

    void OnClickPhoneAddressListCall(GameObject obj)
    {
        GetElement t_getgem = obj.transform.parent.GetComponent<GetElement>();
        StreetGirlInfo itemData = t_getgem.getObject(0) as StreetGirlInfo;
        // NPCs that are not in the server list only show a notice and are not called.
        if (!IsContains(itemData.girlid))
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "视频互动暂未开放", string.Empty, null, null);
            return;
        }

        // With no calls left, the overrun picks the price index, capped at 4. For example, 5
        // allowed and 6 used gives index 1, a price of 40. The gem balance is checked locally
        // before CallPhone runs; too few gems shows the gem-lacking tip instead.
        int t_leaveTimes = all_times - used_times;
        if (all_times - used_times <= 0)
        {
            t_leaveTimes = Math.Abs(t_leaveTimes);
            if (t_leaveTimes >= 4)
            {
                t_leaveTimes = 4;
            }
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.Set_CancleButtonName("放弃");
            SystemMessage.Instance.SetMessage("提示", string.Format("通话次数用完啦，是否花费{0}宝石进行额外的通话", callPrice[t_leaveTimes]), string.Empty, delegate
            {
                if (GameMain.m_RoleData.Gem >= (uint)callPrice[t_leaveTimes])
                {
                    CallPhone(itemData.girlid);
                }
                else
                {
                    Commons.Instance.GemLackingTips();
                }
            }, delegate
            {
            }, true);
        }
        else
        {
            CallPhone(itemData.girlid);
        }
    }

    /// <summary>
    /// On success, used_times is raised at once so the label updates. When the call page hides, the
    /// address book is loaded again, which replaces both counts with the server values, and the
    /// messages and address list are reloaded.
    /// </summary>
    void CallPhone(int npc_id)
    {
        WWWForm t_form = new WWWForm();
        t_form.AddField("npc_id", npc_id);
        NetLinkerManager.Http_Post_Bytes_Sign("mobile/call_npc", t_form,
          delegate (JsonData jd)
          {
              used_times++;
              RefreshPhoneLeavingsTimes();
              JsonData t_datejd = jd["data"];

              int t_event_id = int.Parse(t_datejd["event_id"].ToString());
              ShowPage<UIPhoneCallPage>(new PhoneCallVo() { event_id = t_event_id, npc_id = npc_id });
              GetPage<UIPhoneCallPage>().mHindCall = delegate (object o)
              {
                  GetServerDatePhoneAddressList(delegate
                  {
                      GetServerDatePhoneMessageList();
                      RefreshPhoneAddressListPage();
                  });
              };
          },
          null, 5);
    }

    #endregion

    #region 收藏
    void InitPhoneCollectPage()
    {
        // Loads and caches the collection panel once. Toggle 2 shows videos and toggle 3 shows
        // photos.
        if (!mAllPageDir.ContainsKey("phoneCollectPage"))
        {
            UIResourceLoadMgr.LoadUIPanel("phoneCollectPage", delegate (UnityEngine.Object o, object[] arg)
            {
                GameObject t_obj = o as GameObject;
                mAllPageDir.Add("phoneCollectPage", t_obj);
                t_obj.transform.SetParent(mGetElement.getRectTransform(1), false);
                GetElement t_getgem = t_obj.GetComponent<GetElement>();
                t_getgem.getRectTransform(2).GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool istrue)
                {
                    if (istrue)
                    {
                        RefreshCollectPhoneVideoPage();
                    }
                });
                t_getgem.getRectTransform(3).GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool istrue)
                {
                    if (istrue)
                    {
                        RefreshCollectPhonePhotoPage();
                    }
                });
                RefreshPhoneCollectPage();
            });
        }
        else
        {
            mAllPageDir["phoneCollectPage"].SetActive(true);
            RefreshPhoneCollectPage();
        }
    }

    void RefreshCollectPhonePhotoPage()
    {
        // The photo view shows only child 2, the same state used when there are no videos.
        GetElement t_getgem = mAllPageDir["phoneCollectPage"].GetComponent<GetElement>();
        t_getgem.getGameObject(0).SetActive(false);
        t_getgem.getGameObject(1).SetActive(false);
        t_getgem.getGameObject(2).SetActive(true);
    }

    void RefreshPhoneCollectPage()
    {
        if (mShowPageObj != null)
        {
            mShowPageObj.SetActive(false);
        }
        mShowPageObj = mAllPageDir["phoneCollectPage"];
        // The video toggle is turned on, and the video view is also refreshed directly, which
        // covers the case where the toggle was already on.
        mAllPageDir["phoneCollectPage"].GetComponent<GetElement>().getRectTransform(2).GetComponent<Toggle>().isOn = true;
        RefreshCollectPhoneVideoPage();
    }

    void RefreshCollectPhoneVideoPage()
    {
        // Gathers every video message (type 1) from every role, skipping roles that have no
        // messages.
        isVideoClick = false;
        List<PhoneNpcRoleVo> mPhoneNpcRoleVoList = StreetDataMgr.Instance.PhoneNpcRoleVoDir.Values.ToList();
        List<PhoneChatVo> mVideoPhoneChatVoList = new List<PhoneChatVo>();
        for (int i = 0; i < mPhoneNpcRoleVoList.Count; i++)
        {
            if (mPhoneNpcRoleVoList[i].mPhoneChatVoList != null && mPhoneNpcRoleVoList[i].mPhoneChatVoList.Count > 0)
            {
                for (int j = 0; j < mPhoneNpcRoleVoList[i].mPhoneChatVoList.Count; j++)
                {
                    PhoneChatVo t_vo = mPhoneNpcRoleVoList[i].mPhoneChatVoList[j];
                    if (t_vo.message_type == 1)
                    {
                        mVideoPhoneChatVoList.Add(t_vo);
                    }
                }
            }
        }

        GetElement t_getgem = mAllPageDir["phoneCollectPage"].GetComponent<GetElement>();
        if (mVideoPhoneChatVoList.Count <= 0)
        {
            t_getgem.getGameObject(0).SetActive(false);
            t_getgem.getGameObject(1).SetActive(false);
            t_getgem.getGameObject(2).SetActive(true);
        }
        else
        {
            // Sorts newest first by negating the send_at comparison. For example, send_at values
            // 100, 300 and 200 come out as 300, 200, 100.
            mVideoPhoneChatVoList.Sort(delegate (PhoneChatVo x, PhoneChatVo y)
            {
                return -(x.send_at.CompareTo(y.send_at));
            });

            t_getgem.getGameObject(0).SetActive(false);
            t_getgem.getGameObject(1).SetActive(true);
            t_getgem.getGameObject(2).SetActive(false);
            LoopVerticalScrollRect mLoopVerticalScrollRect = t_getgem.getRectTransform(1).GetComponent<LoopVerticalScrollRect>();
            mLoopVerticalScrollRect.RefillCells(0);

            mLoopVerticalScrollRect.mProvideDataCallFun = delegate (Transform itemtransform, int idx)
            {
                if (itemtransform == null || idx < 0 || idx > mVideoPhoneChatVoList.Count)
                {
                    return;
                }

                GetElement itemGem = itemtransform.GetComponent<GetElement>();
                PhoneChatVo itemData = mVideoPhoneChatVoList[idx];

                RoleDressAttr itemRoleDressAttr = StreetDataMgr.Instance.GetRoleDressAttrByRoleID(itemData.npc_id);
                itemGem.getText(0).text = "来自 " + itemRoleDressAttr.Name;
                itemGem.getText(1).text = itemData.text;
                UIResourceLoadMgr.LoadAsset_Texture(itemData.mv_image_name, null, itemGem.getRawImage(0));

                SimpleEventTriggerListener.GetListener(itemGem.getGameObject(0)).onPointerClick -= OnClickCollectPhoneVideo;
                SimpleEventTriggerListener.GetListener(itemGem.getGameObject(0)).onPointerClick += OnClickCollectPhoneVideo;

                itemGem.setObject(new object[] { itemData });
            };
            mLoopVerticalScrollRect.totalCount = mVideoPhoneChatVoList.Count;
            mLoopVerticalScrollRect.RefreshCells();
        }
    }

    void OnClickCollectPhoneVideo(GameObject obj)
    {
        if (isVideoClick)
        {
            return;
        }
        isVideoClick = true;
        // Unlike the chat video handler, the data is read from the clicked object itself, and the
        // effect is placed by localPosition under rect 0.
        GetElement t_getgem = obj.transform.GetComponent<GetElement>();
        PhoneChatVo itemData = t_getgem.getObject(0) as PhoneChatVo;

        GameObject t_video = GameObject.Instantiate(Resources.Load("videoPlayEffect")) as GameObject;
        t_video.transform.SetParent(t_getgem.getRectTransform(0));
        t_video.transform.localPosition = t_getgem.getRectTransform(0).localPosition;
        t_video.transform.localScale = Vector3.one;
        ParticleSystem ps = t_video.GetComponent<ParticleSystem>();
        ps.Play();

        ClockTools.Add("OnClickCollectPhoneVideoClock", (o) =>
        {
            isVideoClick = false;
            MonoSingletion<DownLoadManager>.Instance.DownLoad(itemData.mv_name, DownLoadTypeEm.Video, true, delegate (string ss)
            {
                ShowPage<UIPhoneSmallVideoPage>(itemData.mv_name);
            });
        }, 1.5f, -1f, 0f, 1);
        MainAudioSources.Instance.PlayEffectSound(eButtons.begin);
    }
    #endregion

    #region 帮助
    void InitPhoneHelpPage()
    {
        // The help panel needs no data, so opening it only swaps the visible panel. On first load
        // that swap happens inside the load callback.
        if (!mAllPageDir.ContainsKey("phoneHelpPage"))
        {
            UIResourceLoadMgr.LoadUIPanel("phoneHelpPage", delegate (UnityEngine.Object o, object[] arg)
            {
                GameObject t_obj = o as GameObject;
                mAllPageDir.Add("phoneHelpPage", t_obj);
                t_obj.transform.SetParent(mGetElement.getRectTransform(1), false);

                if (mShowPageObj != null)
                {
                    mShowPageObj.SetActive(false);
                }
                mShowPageObj = mAllPageDir["phoneHelpPage"];
            });
        }
        else
        {
            mAllPageDir["phoneHelpPage"].SetActive(true);

            if (mShowPageObj != null)
            {
                mShowPageObj.SetActive(false);
            }
            mShowPageObj = mAllPageDir["phoneHelpPage"];
        }
    }
    #endregion

    public override void Hide()
    {
        // While a chat is open, Hide returns to the role list with isReturn set, which keeps its
        // scroll position, and the page stays open.
        if (mShowPageObj != null && mAllPageDir.ContainsKey("phoneChatListPage") && mShowPageObj == mAllPageDir["phoneChatListPage"])
        {
            IntNpcRoleListPage(true);
            return;
        }
        // The clock and this page's listener are removed first. The event dispatched below then
        // updates other listeners without calling back into this page.
        ClockTools.Remove("RefreshTopSystemClock");
        EventManager.Instance.RemoveEventListener(EventID.PhoneNewEvent, OnPhoneNewEvent);
        base.Hide();
        ResetData();
        EventManager.Instance.DispatchEvent(EventID.PhoneNewEvent);
        // The street page is refreshed only when none of the four listed pages is showing.
        if (!CheckIsShowing<UIDrawMainPage>() && !CheckIsShowing<UIClothMainPage>() && !CheckIsShowing<UICultureCenterMainPage>() && !CheckIsShowing<UIClothCustomizeMainPage>())
        {
            UIStreetMainPage t_uiStreetMainPage = GetPage<UIStreetMainPage>();
            if (t_uiStreetMainPage != null)
            {
                t_uiStreetMainPage.CallRefresh(null);
            }
        }
    }

    void ResetData()
    {
        // Restores the tab's normal look and clears the selection, so the next Refresh's tab click
        // is not treated as a repeat. Cached panels stay in mAllPageDir and are only hidden.
        if (mchoicePageObj != null)
        {
            GetElement t_lastelement = mchoicePageObj.GetComponent<GetElement>();
            t_lastelement.getGameObject(0).SetActive(true);
            t_lastelement.getGameObject(1).SetActive(false);
        }
        mchoicePageObj = null;

        if (mShowPageObj != null)
        {
            mShowPageObj.SetActive(false);
        }
        mShowPageObj = null;


        isVideoClick = false;
    }
    #endregion
}
