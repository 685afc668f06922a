/*
 * Announces that a feature has opened. Refresh unboxes the page data into a GuideTypeEnum, sets
 * the icon and texts for the street or phone case, and stores a per-user PlayerPrefs value of 0.
 * Clicking the action object either fetches street data and switches to the street page, or simply
 * closes the notice for the phone case. Hide runs the stored callback at most once.
 */
using PribeZa.UI;
using UnityEngine;

public class UIGuideFunctionOpenNotice : TTUIPage {
    GetElement mGetElement; 
    GuideTypeEnum mGuideTypeEnum;
    public UIGuideFunctionOpenNotice():
        base(UIType.Normal, UIMode.DoNothing, UICollider.None) {
        uiPath = "UIGuideFunctionOpenNotice";
    }

    public override void Awake(GameObject go) {
        mGetElement = gameObject.GetComponent<GetElement>();
        mGetElement.getButton(0).onClick.AddListener((() => { Hide(); }));
        EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += ((o) => {
            switch (mGuideTypeEnum) {
                case GuideTypeEnum.streetOpen:
                    // The notice is hidden only after the street request succeeds; the error
                    // callback does nothing, so a failure leaves it open.
                    NetLinkerManager.Http_Get_Bytes_Sign("street", (jd) => {
                        Hide();
                        GameMain.CloseMain();
                        GetElement streetElement = MainBtnsCtr.Instance.StreetBtnScript.GetComponent<GetElement>();
                        streetElement.getGameObject(1).SetActive(false);
                        streetElement.getGameObject(0).SetActive(true);
                        // The button visuals are switched from object 1 to object 0, and its
                        // "Cont" child is shown before the street page opens with the fetched
                        // data.
                        MainBtnsCtr.Instance.StreetBtnScript.gameObject.transform.Find("Cont").gameObject.SetActive(true);
                        ShowPage<UIStreetMainPage>(jd);
                    }, (es) => {
                    });
                    break;
                case GuideTypeEnum.phoneOpen:
                    Hide();
                    break;
                default:
                    break;
            }
        });
    }

    public override void Refresh() {
        // The cast requires data to be a boxed int.
        mGuideTypeEnum = (GuideTypeEnum)(int)data;
        transform.GetComponent<VoiceControl>().PlayOneShotByIndex(0);
        string key = string.Empty;
        switch (mGuideTypeEnum) {
            case GuideTypeEnum.streetOpen:
                // The icon is taken from the SpriteRenderer on a prefab in Resources.
                mGetElement.getImage(0).sprite = Resources.Load<GameObject>("Sprite/sprite_icon_xsyd_jiequ").GetComponent<SpriteRenderer>().sprite;
                mGetElement.getText(0).text = "街区来啦！";
                mGetElement.getText(1).text = "“街区”功能已上线，快来体验吧！";
                // Appending GameMain.m_uid makes the stored flag separate for each user.
                key = "streetFunctionGuide" + GameMain.m_uid;
                break;
            case GuideTypeEnum.phoneOpen:
                mGetElement.getImage(0).sprite = Resources.Load<GameObject>("Sprite/sprite_shouji_icon").GetComponent<SpriteRenderer>().sprite;
                mGetElement.getText(0).text = "手机来啦！";
                mGetElement.getText(1).text = "“手机”功能已上线，快来体验吧！";
                key = "phoneFunctionGuide" + GameMain.m_uid;
                break;
            default:
                break;
        }
        PlayerPrefs.SetInt(key, 0);
    }
    public override void Hide() {
        base.Hide();
        // The callback is cleared after it runs, so it fires once per assignment.
        if (mHindCall != null) {
            mHindCall(null);
        }
        mHindCall = null;
    }
}
