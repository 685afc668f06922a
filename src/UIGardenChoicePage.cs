/*
 * Builds a row of three choice items from "content/item1" and two clones, each tagged with its
 * index. Clicking an item at rest slides every later item forward; clicking a moved item slides
 * items 1 through its own index back. Refresh rewinds all of them.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIGardenChoicePage : TTUIPage
{
    GameObject choiceItem;
    List<UIGardenChoiceItem> mUIGardenChoiceItems = new List<UIGardenChoiceItem>();
    public UIGardenChoicePage()
            : base(UIType.Normal, UIMode.DoNothing, UICollider.None) {
        uiPath = "UIGardenChoice";
    }

    public override void Awake(GameObject go) {
        choiceItem = transform.Find("content/item1").gameObject;
        UIGardenChoiceItem mUIGardenChoiceItem = choiceItem.GetComponent<UIGardenChoiceItem>();
        mUIGardenChoiceItem.indexNum = 0;
        mUIGardenChoiceItems.Add(mUIGardenChoiceItem);
        choiceItem.GetComponent<GetElement>().getButton(0).onClick.AddListener((OnClickItem));
        for (int i = 1; i < 3; i++) {
            GameObject cul = UnityEngine.Object.Instantiate(choiceItem);
            cul.transform.SetParent(choiceItem.transform.parent, false);
            // Each clone is offset i times 130 units along x from the template. A template at x 0
            // puts the clones at 130 and 260.
            cul.transform.localPosition = new Vector3(choiceItem.transform.localPosition.x + i * 130, 0, 0);
            mUIGardenChoiceItem = cul.GetComponent<UIGardenChoiceItem>();
            mUIGardenChoiceItem.indexNum = i;
            mUIGardenChoiceItems.Add(mUIGardenChoiceItem);
            cul.GetComponent<GetElement>().getButton(0).onClick.AddListener((OnClickItem));
        }
    }

    public override void Refresh() {
        foreach (var item in mUIGardenChoiceItems) {
            item.Refresh();
        }
    }

    public override void Hide() {
        // Only the page's GameObject is deactivated here.
        gameObject.SetActive(false);
    }


    void OnClickItem() {
        // The clicked item is taken from the selected object, so the button must sit on the same
        // GameObject as its UIGardenChoiceItem.
        UIGardenChoiceItem mUIGardenChoiceItem = EventSystem.current.currentSelectedGameObject.GetComponent<UIGardenChoiceItem>();
        // Item 0 is never moved, because both loops start at 1 or later. For example, clicking
        // item 0 at rest moves items 1 and 2 forward, and clicking item 2 afterwards moves items 1
        // and 2 back.
        if (mUIGardenChoiceItem.mIsLeft) {
            for (int i = mUIGardenChoiceItem.indexNum + 1; i < mUIGardenChoiceItems.Count; i++) {
                mUIGardenChoiceItems[i].Move(true);
            }
        } else {
            for (int i = 1; i <= mUIGardenChoiceItem.indexNum; i++) {
                mUIGardenChoiceItems[i].Move(false);
            }
        }
    }

}
