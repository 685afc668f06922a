/*
 * One picture tile in the picture list. SetImg decides from the current girl's dic_YH whether the
 * picture is unlocked, then loads either the picture or a placeholder. StartTie slides the tile in
 * along z, and a click either opens the enlarged view through MemoryYueHuis or shows a lock tip.
 * Tiles share MemoryPanel.byHowManyTie: each StartTie caller raises it, each finished slide lowers
 * it, and the tile that brings it to zero sets bIsTieOver.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Utility;
using System.Collections.Generic;

public class MemoryYueHui : MonoBehaviour {
    public RawImage _BQImg;
    public Text _orderText;
    public byte byIsUnLock;
    public Image _TipImg;
    public GameObject NewTipObj;

    private int id;
    private string str_name;
    private float f_tieTimer;
    private bool b_isTieging;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public IEnumerator SetImg(string name, string order, int theid)
    {
        _orderText.text = order;
        id = theid;
        str_name = name;

        // Unlocked only when the id is present and mapped to 1; a missing id counts as locked.
        if (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_YH.ContainsKey(id) && MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_YH[id] == 1)
        {
            byIsUnLock = 1;
            // Waits for the texture to arrive before hiding the lock tip and checking the new
            // marker.
            yield return StartCoroutine(GetSprite(name));
            _TipImg.enabled = false;

            NewTip();
        }
        else
        {
            byIsUnLock = 0;
            yield return StartCoroutine(GetSprite("memery_renying.png"));
            _TipImg.enabled = true;
        }
        _TipImg.SetNativeSize();
    }


    /// <summary>
    /// Polls each frame until the loader's callback sets isload, so SetImg does not continue until
    /// the texture has been delivered.
    /// </summary>
    IEnumerator GetSprite(string name)
    {
        bool isload = false;
        UIResourceLoadMgr.LoadAsset_Texture(Util.RemoveFileSuffix(name, "."), new OptionalSingleParams(
       (object o) =>
       {
           isload = true;
           _BQImg.SetNativeSize();
       }), _BQImg);

        while (!isload)
        {
            yield return null;
        }
    }

    //开始归位
    public IEnumerator StartTie(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        f_tieTimer = 0;
        b_isTieging = true;
        InvokeRepeating("Tieing",0,0.02f) ;
    }
    //归位
    private void Tieing()
    {
        // Runs every 0.02 s and adds 0.05 each tick, so z moves from -700 to 0 in about 20 ticks
        // (roughly 0.4 s); Lerp clamps t, so any step past 1 still lands at 0.
        f_tieTimer += 0.05f;

        transform.localPosition = new Vector3(transform.localPosition.x, 0, Mathf.Lerp(-700, 0, f_tieTimer));
        if (f_tieTimer >= 1)
        {
            CancelInvoke("Tieing");
            b_isTieging = false;

            MemoryPanel.Instance.byHowManyTie--;
            if (MemoryPanel.Instance.byHowManyTie == 0)
            {
                MemoryPanel.Instance.bIsTieOver = true;
            }
        }
    }

    public bool IsTieing
    {
        get
        {
            return b_isTieging;
        }
    }

    public void RayClick()
    {
        // Taps are ignored while the tile is still sliding in.
        if (b_isTieging)
        {
            return;
        }

        if (byIsUnLock == 1)
        {
            GetBigSprite();
            NotShowNewTip();
            MainAudioSources.Instance.PlayEffectSound(eButtons.post);

            MemoryPanel.Instance.MemoryTipPanleSct.NotShowTip();
        }
        else
        {
            MemoryPanel.Instance.MemoryTipPanleSct.NotShowTip();
        }
    }

    public void ShowTip()
    {
        if (b_isTieging)
        {
            return;
        }

        MainAudioSources.Instance.PlayEffectSound(eButtons.tlock);
        MemoryPanel.Instance.MemoryTipPanleSct.SetLockContent(2000 + id);
    }

    /// <summary>
    /// 大
    /// </summary>
    public void GetBigSprite()
    {
        string tempname=Util.RemoveFileSuffix(str_name,".");
        try
        {
            // Cuts the name at its last underscore, so "pic_s" becomes "pic"; with no underscore
            // LastIndexOf returns -1, Remove throws, and the empty catch keeps the whole name.
            tempname = tempname.Remove(tempname.LastIndexOf("_"));
        }
        catch
        {
        }
        UIResourceLoadMgr.LoadAsset_Texture(tempname, new OptionalSingleParams(
         (object o) =>
         {
             MemoryPanel.Instance.MemoryYueHuisScript.StartBig();
         }), MemoryPanel.Instance.MemoryYueHuisScript._bigImg);
    }

    private void NewTip()
    {
        // A stored value of 1 shows the new marker once and writes 0, so later visits keep the
        // marker hidden; with no key the marker is left as it is.
        if (PlayerPrefs.HasKey("MYH" + MemoryPanel.Instance.byNowGirlOrder + id))
        {
            if (PlayerPrefs.GetInt("MYH" + MemoryPanel.Instance.byNowGirlOrder + id) == 1)
            {
                PlayerPrefs.SetInt("MYH" + MemoryPanel.Instance.byNowGirlOrder + id, 0);
                NewTipObj.SetActive(true);
            }
            else if (NewTipObj.activeSelf)
            {
                NewTipObj.SetActive(false);
            }
        }
    }

    public void NotShowNewTip()
    {
        if (NewTipObj.activeSelf)
        {
           NewTipObj.SetActive(false);
        }
    }
}
