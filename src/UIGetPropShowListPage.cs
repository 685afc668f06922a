/*
 * PropVo carries the name, icon, level and type that an item row shows; both this page and the
 * draw prize list fill it. The page takes a list of them as its data and shows one grid row per
 * entry. Rows are the template, reused grid children or new clones, and rows beyond the list are
 * hidden.
 */
using System;
using System.Collections.Generic;
using PribeZa.UI;
using UnityEngine;

public class PropVo
{
    public int ID;
    public string Name;
    public string Type;
    public string Icon;
    public string Level;
    public int Count;
}
public class UIGetPropShowListPage : TTUIPage
{
    GetElement mGetElement;
    RectTransform mGridPart;

    public UIGetPropShowListPage():
        base(UIType.Normal, UIMode.DoNothing, UICollider.None) {
            uiPath = "UIGetPropShowListPage";
    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mGridPart = mGetElement.getRectTransform(0);
        EventTriggerListener.GetListener(mGetElement.getGameObject(1)).onPointerClick += ((GameObject obj) => { Hide(); });
        // The title texture is loaded once, when the page is created.
        UIResourceLoadMgr.LoadAsset_Texture("huode_biaoti", null, mGetElement.getRawImage(0));
    }

    public override void Refresh()
    {
        // data must be a List of PropVo, because its Count is read directly.
        List<PropVo> mPropVos = data as List<PropVo>;
        int showCount = mPropVos.Count;
        for (int i = 0; i < showCount; i++)
        {
            GameObject mGameObject;
            // The template object itself serves as row 0, and later rows come from the grid child
            // at the same index.
            if (i == 0)
            {
                mGameObject = mGetElement.getGameObject(0);
            }
            else if (i < mGridPart.childCount)
            {
                mGameObject = mGridPart.GetChild(i).gameObject;
            }
            else
            {
                mGameObject = UnityEngine.Object.Instantiate(mGetElement.getGameObject(0));
                mGameObject.transform.SetParent(mGridPart, false);
            }
            mGameObject.SetActive(true);
            GetElement itemElement = mGameObject.GetComponent<GetElement>();
            PropVo mPropVo = mPropVos[i];
            ItemSetProvideData mItemSetProvideData = itemElement.getRectTransform(0).GetComponent<ItemSetProvideData>();
            mItemSetProvideData.SetProvideData(mPropVo);
            // The sound is played once for each item, all within this single loop.
            transform.GetComponent<VoiceControl>().PlayOneShotByIndex(0);

        }
        // Rows from Count onward are hidden, so an empty list hides every grid child.
        for (int i = mPropVos.Count; i < mGridPart.childCount; i++)
        {
            mGridPart.GetChild(i).gameObject.SetActive(false);
        }
    }
}
