/*
 * Lists the prizes of one draw library. Refresh parses the page data as the library id and resets
 * the list position. It then loads the DrawPropShowConfig table asynchronously and, in the
 * callback, fills one row for each entry whose KuID matches. Rows are pooled: existing children
 * are reused, the template is cloned when more are needed, and surplus rows are hidden. The odds
 * text gains an extra entry when any matched item has Type "0" and Level "4".
 */
using System.Collections.Generic;
using PribeZa.UI;
using UnityEngine;

public class UIDrawShowListPage:TTUIPage {
    GetElement mGetElement;
    Dictionary<string, DrawPropShowConfig> mDrawPropShowConfigDir;
    bool isInit;

    public UIDrawShowListPage():
        base(UIType.Normal, UIMode.DoNothing, UICollider.None) {
        uiPath = "UIDrawShowList";
    }
    public override void Awake(GameObject go) {
        mGetElement = gameObject.GetComponent<GetElement>();
        mGetElement.getButton(0).onClick.AddListener((Hide));
        mDrawPropShowConfigDir = new Dictionary<string, DrawPropShowConfig>();
    }
    public override void Refresh() {
        // data's string form must be an integer, because int.Parse throws otherwise;
        // UIDrawMainPage passes a library id here.
        int carid = int.Parse(data.ToString());
        var itemPart = mGetElement.getRectTransform(0);
        // Puts the content back at its origin on every open, so a previous scroll offset does not
        // carry over.
        itemPart.anchoredPosition = Vector3.zero;
        bool isxdfz = false;
        // Everything below runs in the load callback, so the list is filled only after the config
        // arrives.
        Utility.Singleton<StreetDataMgr>.Instance.LoadConfig("DrawPropShowConfig", (o => {
            mDrawPropShowConfigDir = LitJson.JsonMapper.ToObject<Dictionary<string, DrawPropShowConfig>>(o as string);
            // Counts matched entries. It is both the child index to fill next and, at the end, the
            // number of active rows. For example, 3 existing children and 5 matches reuse 3 rows
            // and clone 2.
            int index = 0;
            foreach (KeyValuePair<string, DrawPropShowConfig> ssObject in mDrawPropShowConfigDir) {
                if(ssObject.Value.KuID!=carid)  continue;
                GameObject mGameObject;
                if (index < itemPart.childCount) {
                    mGameObject = itemPart.GetChild(index).gameObject;
                } else {
                    mGameObject = UnityEngine.Object.Instantiate(mGetElement.getGameObject(0));
                    // Passing false keeps the template's local layout values instead of preserving
                    // its world position under the new parent.
                    mGameObject.transform.SetParent(itemPart, false);
                }
                mGameObject.SetActive(true);
                var itemElement = mGameObject.GetComponent<GetElement>();
                var pvo = ssObject.Value;
                // One such entry is enough to switch to the odds text that has the extra line.
                if (pvo.Type.Equals("0") && pvo.Level.Equals("4")) {
                    isxdfz = true;
                }
                PropVo mPropVo = new PropVo();
                mPropVo.Name = pvo.Name;
                mPropVo.Icon = pvo.Icon;
                mPropVo.Level = pvo.Level;
                mPropVo.Type = pvo.Type;
                var mItemSetProvideData = itemElement.getRectTransform(0).GetComponent<ItemSetProvideData>();
                // A Video value of 1 hides child 0 and shows child 1. Otherwise only child 1 is
                // hidden, and child 0 keeps whatever state a reused row already had.
                if (pvo.Video == 1) {
                    itemElement.getGameObject(0).SetActive(false);
                    itemElement.getGameObject(1).SetActive(true);
                } else {
                    itemElement.getGameObject(1).SetActive(false);
                }
                mItemSetProvideData.SetProvideData(mPropVo);
                index++;
            }
            // Hides rows left over from an earlier, longer list; with no matches, every child is
            // hidden.
            var childindex = itemPart.childCount;
            if (index < childindex) {
                for (int i = index; i < childindex; i++) {
                    itemPart.GetChild(i).gameObject.SetActive(false);
                }
            }
            if (isxdfz) {
                mGetElement.getText(0).text = "<color=#ec8b01ff>传说级服装   2.5%</color>         <color=#9b5cf8ff>史诗级服装   12.5%</color>         <color=#fa4d2cff>限定级服装   1%</color>\n<color=#737373ff>传说级碎片   25%          史诗级碎片   60%           *取值为近似值</color> ";
            } else {
             mGetElement.getText(0).text = "<color=#ec8b01ff>传说级服装   2.5%</color>         <color=#9b5cf8ff>史诗级服装   12.5%</color>\n<color=#737373ff>传说级碎片   25%          史诗级碎片   60%           *取值为近似值</color> ";
            }
        }));

    }
    public override void Hide() {
        base.Hide();
    }
}
