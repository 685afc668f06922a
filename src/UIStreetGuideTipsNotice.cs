/*
 * Shows a paged guide of images with captions, with the set picked by an integer passed as the
 * page data. Refresh chooses the image and caption arrays for that guide type and goes back to the
 * first page. The previous and next buttons change curIndex, and SetIcon clamps it through
 * GetResName, shows a cached or newly loaded texture and sets the caption. Closing the phone guide
 * sends a chain of server requests and writes a PlayerPrefs flag before the page hides and runs
 * its hide callback once.
 */
using UnityEngine;
using PribeZa.UI;
using System.Collections.Generic;
using LitJson;

public class UIStreetGuideTipsNotice : TTUIPage
{
    GetElement mGetElement;
    int curIndex = 0;
    /// <summary>
    /// Textures already loaded, keyed by resource name, so going back to a page reuses its texture
    /// instead of loading it again.
    /// </summary>
    Dictionary<string, Texture> mTexturesDir;
    GuideTypeEnum mGuideTypeEnum;
    string[] textureRes;
    /// <summary>
    /// Read with the same index as textureRes; curIndex is clamped only against textureRes, so this
    /// array needs at least as many entries.
    /// </summary>
    string[] textStr;
    enum GuideTypeEnum
    {
        streetOpen,
        phoneOpen
    }

    public UIStreetGuideTipsNotice() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIStreetGuideTipsNotice";
    }

    override public void Awake(GameObject go)
    {
        mTexturesDir = new Dictionary<string, Texture>();
        mGetElement = gameObject.GetComponent<GetElement>();
        mGetElement.getButton(0).onClick.AddListener(() =>
        {
            Hide();
        });
        mGetElement.getButton(1).onClick.AddListener(() =>
        {
            // These buttons can move curIndex past either end; GetResName clamps it back, e.g.
            // next on the last of five pages gives 5, which becomes 4.
            curIndex--;
            SetIcon();
        });
        mGetElement.getButton(2).onClick.AddListener(() =>
        {
            curIndex++;
            SetIcon();
        });
    }

    public override void Refresh()
    {
        // data must box an int: 0 is streetOpen and 1 is phoneOpen; any other value keeps the
        // arrays from the previous Refresh.
        mGuideTypeEnum = (GuideTypeEnum)(int)data;
        switch (mGuideTypeEnum)
        {
            case GuideTypeEnum.streetOpen:
                textureRes = new string[] { "panel_xsyd_tupian1", "panel_xsyd_tupian2", "panel_xsyd_tupian3" };
                textStr = new string[] { "1.在服装店可以获取最新的衣服来打扮女孩", "2.点击出现女孩头像的地点", "3.快来置身这个真实的街区" };
                break;
            case GuideTypeEnum.phoneOpen:
                textureRes = new string[] { "panel_xxsyd_shouji1", "panel_xxsyd_shouji2", "panel_xxsyd_shouji3", "panel_xxsyd_shouji4", "panel_xxsyd_shouji5" };
                textStr = new string[] { "1.认识的女孩会和你视频互动，记得随时查看~", "2.在通讯录拨打心仪女生的电话，可以和她进行约会", "3.穿着不同衣服，会触发不同的事件", "4.好感度足够高的时候，女孩会主动给你打电话", "5.未接电话可以在通话记录回拨，把女生约出来" };
                break;
            default:
                break;
        }
        curIndex = 0;
        SetIcon();
    }

    public override void Hide()
    {
        string key = string.Empty;
        switch (mGuideTypeEnum)
        {
            case GuideTypeEnum.streetOpen:
                break;
            case GuideTypeEnum.phoneOpen:
                key = "phoneOpenGuide" + GameMain.m_uid;
                WWWForm wWWForm = new WWWForm();
                wWWForm.AddField("guide_type", "mobile_new");
                NetLinkerManager.Http_Post_Bytes_Sign("user/guide/start", wWWForm, (jd) =>
                {
                    // Finish is sent only after start succeeds, and activities are fetched only
                    // after finish, so the three calls run in that order with the same form.
                    NetLinkerManager.Http_Post_Bytes_Sign("user/guide/finish", wWWForm, (_jd) =>
                    {
                        MonoSingletion<GuideManager>.Instance.AddIsGuide("mobile_new", true);
                        NetLinkerManager.Http_Get_Bytes_Sign("activities", (djd) =>
                        {
                            Utility.Singleton<ActivityDataManager>.Instance.UpDataActivityData(djd["data"]);
                        }, null, 5);
                    }, null, 0);
                }, null, 0);
                // Written at once, without waiting for any of the requests above.
                PlayerPrefs.SetInt(key, 0);
                break;
            default:
                break;
        }
        base.Hide();
        if (mHindCall != null)
        {
            mHindCall(null);
        }
        // Cleared so the callback runs only once for each time it is set.
        mHindCall = null;
    }

    void SetIcon()
    {
        string resName = GetResName();
        if (mTexturesDir.ContainsKey(resName))
        {
            mGetElement.getRawImage(0).texture = mTexturesDir[resName];
        }
        else
        {
            UIResourceLoadMgr.LoadAsset_Texture(resName, new OptionalSingleParams((o) =>
            {
                // An earlier load of the same name may have finished first, and adding the key
                // again would throw.
                if (mTexturesDir.ContainsKey(resName)) return;
                mTexturesDir.Add(resName, o as Texture);
            }), mGetElement.getRawImage(0));
        }
        // The caption changes at once, even if the texture is still loading.
        mGetElement.getText(0).text = textStr[curIndex];
    }

    string GetResName()
    {
        if (curIndex >= textureRes.Length)
        {
            curIndex = textureRes.Length - 1;
        }
        if (curIndex < 0)
        {
            curIndex = 0;
        }
        string resName = textureRes[curIndex];
        // Object 0 is hidden on the first page and object 1 on the last; a guide with one page
        // hides both.
        if (curIndex == 0)
        {
            mGetElement.getGameObject(0).SetActive(false);
        }
        else
        {
            mGetElement.getGameObject(0).SetActive(true);
        }
        if (curIndex == textureRes.Length - 1)
        {
            mGetElement.getGameObject(1).SetActive(false);
        }
        else
        {
            mGetElement.getGameObject(1).SetActive(true);
        }
        return resName;
    }

}
