/*
 * Runs a paged lucky-draw screen. Refresh reads the voucher counts and the list of draw libraries
 * from the page data, loads the banners for the first two libraries and selects page 0. SetPageUI
 * then sets the current library, its column and its side art. While the magnet scroll rect is
 * dragged, the two side images fade in proportion to how far the view has moved toward the
 * neighbouring magnet. The single and ten-pull buttons post the selected library id, decrement the
 * matching voucher count and open the result page. Awake must run before Refresh, because it
 * caches every component the other methods use.
 */
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class UIDrawMainPage : TTUIPage {
    /// <summary>
    /// Every widget on this page is fetched from this component by index, so the indices used below
    /// must match the prefab.
    /// </summary>
    GetElement mGetElement;
    /// <summary>
    /// Single-draw voucher count, read from "voucher" in Refresh. While it is above zero, a single
    /// draw goes ahead whatever the gem balance, and RefreshUI shows the voucher label.
    /// </summary>
    int tdjNum;
    /// <summary>
    /// Ten-pull voucher count, read from "ten_voucher". It works like the single-draw count but is
    /// checked against 180 gems instead of 20.
    /// </summary>
    int tentdjNum;
    /// <summary>
    /// Libraries parsed from "draw_libs". An entry's index is also its magnet column and, for the
    /// first two entries, its toggle index.
    /// </summary>
    DrawMainVo[] mDrawMainVos;
    Toggle[] mToggles;
    MagnetScrollRect mMagnetScrollRect;
    /// <summary>
    /// Selected library; its id is sent as the "lib" field by both draw requests and passed to the
    /// prize list page.
    /// </summary>
    DrawMainVo mDrawMainVo;
    /// <summary>
    /// Column of the selected page, set only in SetPageUI and read by the scroll handler to find
    /// the neighbouring magnets.
    /// </summary>
    int mCol;
    public UIDrawMainPage()
            : base(UIType.Normal, UIMode.DoNothing, UICollider.None) {
        uiPath = "UIDrawMain";
    }

    public override void Awake(GameObject go) {
        mGetElement = gameObject.GetComponent<GetElement>();
        mToggles = new Toggle[] { mGetElement.getRectTransform(1).GetComponent<Toggle>(), mGetElement.getRectTransform(2).GetComponent<Toggle>() };
        mMagnetScrollRect = mGetElement.getRectTransform(0).GetComponent<MagnetScrollRect>();
        // Only the column is used; the scroll handler likewise queries magnets in row 0, so the
        // pages are laid out as a single row.
        mMagnetScrollRect.OnMagnetSelectedChanged += ((row, col) => {
            SetPageUI(col);
        });
        // Fires on every scroll change and sets the alpha of the two side images from the scroll
        // progress.
        mMagnetScrollRect.onValueChanged.AddListener(((mPos) => {
            // Neighbour columns are clamped to 0 and Length-1. At either end the neighbour equals
            // the current magnet, and the zero-distance guards below then leave bili at 0, so
            // alpha stays 1.
            Vector2 mLeft = mMagnetScrollRect.GetMagnetNormalizedPosition(0, mCol - 1 < 0 ? 0 : mCol - 1);
            Vector2 mRight = mMagnetScrollRect.GetMagnetNormalizedPosition(0, mCol + 1 >= mDrawMainVos.Length ? mDrawMainVos.Length - 1 : mCol + 1);
            Vector2 mCurrent = mMagnetScrollRect.GetMagnetNormalizedPosition(0, mCol);
            Vector2 mReality = mMagnetScrollRect.normalizedPosition;
            // Dragged past the current magnet toward the right neighbour. For example, current x
            // 0.5, right x 1.0 and actual x 0.75 give bili 0.5, so both images get alpha 0.5.
            if (mReality.x > mCurrent.x) {
                float bili = 0f;
                if (mRight.x - mCurrent.x != 0) {
                    bili = (mReality.x - mCurrent.x) / (mRight.x - mCurrent.x);
                }
                mGetElement.getRawImage(1).color = new Color(1f, 1f, 1f, 1 - bili);
                mGetElement.getRawImage(2).color = new Color(1f, 1f, 1f, 1 - bili);
            } else if (mReality.x < mCurrent.x) {
                float bili = 0f;
                if (mCurrent.x - mLeft.x != 0) {
                    bili = (mCurrent.x - mReality.x) / (mCurrent.x - mLeft.x);
                }
                mGetElement.getRawImage(1).color = new Color(1f, 1f, 1f, 1 - bili);
                mGetElement.getRawImage(2).color = new Color(1f, 1f, 1f, 1 - bili);
            } else {
                mGetElement.getRawImage(1).color = new Color(1f, 1f, 1f, 1f);
                mGetElement.getRawImage(2).color = new Color(1f, 1f, 1f, 1f);
            }
        }));

        EventTriggerListener.GetListener(mGetElement.getGameObject(1)).onPointerClick += ((eventData) => { Hide(); });
        // Single draw is blocked only when gems are under 20 and no voucher is left; either
        // condition alone lets the request go out.
        EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += ((eventData) => {
            if (GameMain.m_RoleData.Gem < 20 && tdjNum <= 0) {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "钻石不足！", string.Empty, null, null);
                return;
            }
            WWWForm mForm = new WWWForm();
            mForm.AddField("lib", mDrawMainVo.id);
            NetLinkerManager.Http_Post_Bytes_Sign("dessert/lucky_draw", mForm, (jsdata) => {
                // Decremented before the destroyed-page check, so the count drops even if the page
                // is gone. It also drops when gems paid, and RefreshUI treats any value at or
                // below zero the same way.
                tdjNum--;
                if (gameObject == null) return;
                var key = jsdata["data"];
                // Tags the result data as a single draw; the ten-pull path writes 2, so the result
                // page receives type 1 or 2.
                key["type"] = 1;
                TalkingDataCtr.Instance.ChouCard();
                MonoSingletion<GuideManager>.Instance.AddIsGuide("is_new",true);
                if (MainBtnsCtr.Instance)
                    MainBtnsCtr.Instance.CardsBtnScript.gameObject.SetActive(true);
                ShowPage<UIDrawGetPropShowPage>(key);
                // Assigned right after ShowPage, so whenever the result page invokes this
                // callback, the role info UI is reopened on this page's transform.
                GetPage<UIDrawGetPropShowPage>().mHindCall = (o => {
                    UIRoleInfo.OpenUI(transform);
                });
                RefreshUI();
            }, (ss) => {
                LogManager.LogError(new object[] { "获取数据出错:" + ss });
            });
        });
        mGetElement.getButton(2).onClick.AddListener((() => {
            if (GameMain.m_RoleData.Gem < 180 && tentdjNum <= 0) {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "钻石不足！", string.Empty, null, null);
                return;
            }
            WWWForm mForm = new WWWForm();
            mForm.AddField("lib", mDrawMainVo.id);
            NetLinkerManager.Http_Post_Bytes_Sign("dessert/lucky_draws", mForm, (jsdata) => {
                // Here the voucher count and the analytics call both run before the destroyed-page
                // check, whereas the single-draw path calls analytics after it.
                tentdjNum--;
                TalkingDataCtr.Instance.TenCard();
                if (gameObject == null) return;
                var key = jsdata["data"];
                key["type"] = 2;
                ShowPage<UIDrawGetPropShowPage>(key);
                GetPage<UIDrawGetPropShowPage>().mHindCall = (o => {
                    UIRoleInfo.OpenUI(transform);
                });
                RefreshUI();
            }, (ss) => {
                LogManager.LogError(new object[] { "获取数据出错:" + ss });
            });
        }));
        mGetElement.getButton(3).onClick.AddListener((() => {
            // The library id is sent as the page data; the list page parses it back with
            // int.Parse.
            ShowPage<UIDrawShowListPage>(mDrawMainVo.id);
        }));
    }

    public override void Hide() {
        base.Hide();
        // The callback runs at most once per assignment, because it is cleared right after it is
        // called.
        if (mHindCall != null) {
            mHindCall(null);
        }
        mHindCall = null;
        Utility.Singleton<StreetDataMgr>.Instance.PhoneTriggerEvents();
    }
    public override void Refresh() {
        transform.GetComponent<VoiceControl>().PlayBackGroundByIndex(0);
        UIRoleInfo.OpenUI(transform);
        // Data must be LitJson JsonData holding "voucher", "ten_voucher" and a "draw_libs" array
        // with at least two entries, because indices 0 and 1 are read below.
        var mJsonData = data as LitJson.JsonData;
        tdjNum = (int)mJsonData["voucher"];
        tentdjNum = (int)mJsonData["ten_voucher"];
        // Serialised back to a JSON string so that JsonMapper can map the array onto DrawMainVo
        // objects.
        mDrawMainVos = LitJson.JsonMapper.ToObject<DrawMainVo[]>(LitJson.JsonMapper.ToJson(mJsonData["draw_libs"]));
        UIResourceLoadMgr.LoadAsset_Texture(mDrawMainVos[0].image,
            (o => {
                mGetElement.getRawImage(0).color = new Color(1f, 1f, 1f);
            }), mGetElement.getRawImage(0));
        UIResourceLoadMgr.LoadAsset_Texture(mDrawMainVos[1].image,
            (o => {
                mGetElement.getRawImage(3).color = new Color(1f, 1f, 1f);
            }), mGetElement.getRawImage(3));
        // The scroll rect is moved to column 0 and SetPageUI(0) is then called directly, so the
        // fields match the view before any drag happens.
        mMagnetScrollRect.Select(0, 0);
        RefreshUI();
        SetPageUI(0);
    }
    /// <summary>
    /// page is a column index and must be below mDrawMainVos.Length. Only 0 and 1 have a toggle in
    /// mToggles, so any higher value throws on the last line.
    /// </summary>
    private void SetPageUI(int page) {
        Debug.Log("--------------page:" + page);
        mDrawMainVo = mDrawMainVos[page];
        mCol = page;
        UIResourceLoadMgr.LoadAsset_Texture(mDrawMainVo.left_image,
            (o => {
                // SetNativeSize runs only after the texture has loaded, so the image takes that
                // texture's pixel size. The color is then reset to opaque white.
                mGetElement.getRawImage(1).SetNativeSize();
                mGetElement.getRawImage(1).color = new Color(1f, 1f, 1f);
            }), mGetElement.getRawImage(1));
        UIResourceLoadMgr.LoadAsset_Texture(mDrawMainVo.right_image,
            (o => {
                mGetElement.getRawImage(2).SetNativeSize();
                mGetElement.getRawImage(2).color = new Color(1f, 1f, 1f);
            }), mGetElement.getRawImage(2));
        mGetElement.getText(5).text = mDrawMainVo.name;
        mToggles[page].isOn = true;
    }

    /// <summary>
    /// Chooses the label for each button: with vouchers left it shows the remaining count,
    /// otherwise the gem price.
    /// </summary>
    private void RefreshUI() {
        if (tdjNum > 0) {
            mGetElement.getText(1).text = "使用甜点劵兑换\n剩余" + tdjNum + "个";
        } else {
            mGetElement.getText(1).text = "购买一个甜点\n20钻";
        }
        if (tentdjNum > 0) {
            mGetElement.getText(3).text = "使用十连劵兑换\n剩余" + tentdjNum + "个";
        } else {
            mGetElement.getText(3).text = "购买10个甜点\n180钻";
        }
    }
}
