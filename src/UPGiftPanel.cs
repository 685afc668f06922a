/*
 * Downloads a JSON list of compensation gifts, copies each entry's id and count into two parallel
 * arrays that the read-only properties expose, and fills the matching item slots in
 * UPGiftItemsScript. Slots without an entry are hidden. Then it positions the slots by how many
 * gifts arrived. Init must be run as a coroutine, and the arrays stay null until its download
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class UPGiftPanel : MonoBehaviour {

    public UPGiftItems UPGiftItemsScript;

    uint[]      arr_itemsid;
    ushort[]    arr_counts;

    public uint[] ARR_ItemsId
    {
        get { return arr_itemsid; }
    }

    public ushort[] ARR_Counts
    {
        get { return arr_counts; }
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public IEnumerator Init()
    {
        gameObject.SetActive(true);

        #region 读取上线补偿
        string download = "http://cdn.game.example/files/updategift.json";
        WWW www = new WWW(download);
        yield return www;

        // The text is expected to be a JSON array of objects, each with integer "id" and "count"
        // fields.
        JsonData giftJson = JsonMapper.ToObject(www.text);

        // The arrays are sized by the JSON entries, but the loop runs over the slots. With 5
        // entries and 3 slots, indices 3 and 4 are never filled and stay 0.
        arr_itemsid = new uint[giftJson.Count];
        arr_counts = new ushort[giftJson.Count];
        for (int idx = 0; idx < UPGiftItemsScript.arr_UpGiftItem.Length; idx += 1)
        {
            if (idx < giftJson.Count)
            {
                // The JsonData is first converted to int, then narrowed, so an id or count that
                // doesn't fit the target type wraps instead of failing.
                arr_itemsid[idx] = (uint)(int)giftJson[idx]["id"];
                arr_counts[idx] = (ushort)(int)giftJson[idx]["count"];
                UPGiftItemsScript.arr_UpGiftItem[idx].SetItem(giftJson[idx]["id"].ToString(), giftJson[idx]["count"].ToString());
                UPGiftItemsScript.arr_UpGiftItem[idx].gameObject.SetActive(true);

            }
            else
            {
                UPGiftItemsScript.arr_UpGiftItem[idx].gameObject.SetActive(false);
            }
        }

        // Only 1 to 3 gifts get a layout, for example 2 gifts sit at x -84 and 69. Any other count
        // leaves the slots where they already were.
        switch (giftJson.Count)
        {
            case 1:
                UPGiftItemsScript.arr_UpGiftItem[0].transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 2:
                UPGiftItemsScript.arr_UpGiftItem[0].transform.localPosition = new Vector3(-84, 0, 0);
                UPGiftItemsScript.arr_UpGiftItem[1].transform.localPosition = new Vector3(69, 0, 0);
                break;
            case 3:
                UPGiftItemsScript.arr_UpGiftItem[0].transform.localPosition = new Vector3(-164, 0, 0);
                UPGiftItemsScript.arr_UpGiftItem[1].transform.localPosition = new Vector3(0, 0, 0);
                UPGiftItemsScript.arr_UpGiftItem[2].transform.localPosition = new Vector3(164, 0, 0);
                break;
        }
        #endregion
    }
}
