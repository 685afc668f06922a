/*
 * Drives one selfie card on the memory panel. InitValue sets the name and id, checks the current
 * girl's dic_ZP to lock or unlock the card, waits for its image (the real one or the shared
 * placeholder), then marks the card if its id is her Head. StartTie later slides the card in from
 * depth -700, and the panel's counter tells it when every card has arrived. A click on an unlocked
 * card sends CTS_SetHead and records the card as SelectMemroyZiPaiScript. MemoryZiPaisScript's
 * bIsUpdateHead, set by that send, blocks every card's clicks while it stays true.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Selfie card: shows the selfie when unlocked, marks the one that is the girl's portrait, and
/// asks the server to make it her portrait when tapped.
/// </summary>
public class MemoryZiPai : MonoBehaviour, IPointerClickHandler
{
    public RawImage _mainImg;
    public Text _nameText;
    public Image _lockImg;
    public Image _selectImg;
    public GameObject NewTipObj;
    public Transform DownPoint;
    /// <summary>
    /// 1 when unlocked, 0 when locked; InitValue sets it and RayClick reads it.
    /// </summary>
    public byte byIsUnLock;

    private int id;
    private float f_tieTimer;
    private bool b_isTieging;

    public IEnumerator InitValue(string mainImg, string name, int theid)
    {
        _nameText.text = name;
        id = theid;
        MemoryMZSelect girl = MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder];

        // Unlocked only when dic_ZP has the id with the value 1; locked cards show the shared
        // placeholder.
        if (girl.dic_ZP.ContainsKey(id) && girl.dic_ZP[id] == 1)
        {
            byIsUnLock = 1;
            _lockImg.enabled = false;
            NewTip();
            yield return StartCoroutine(GetSprite(mainImg));
        }
        else
        {
            byIsUnLock = 0;
            _lockImg.enabled = true;
            yield return StartCoroutine(GetSprite("memery_renying.png"));
        }

        if (GameMain.m_GirlInfo[MemoryPanel.Instance.byNowGirlOrder].Head == id)
        {
            Select();
        }
        else
        {
            DisSelect();
        }
    }

    IEnumerator GetSprite(string mainImg)
    {
        // The load callback flips this flag, and the loop below yields a frame at a time until it
        // does, so InitValue marks the selection only after the image has arrived.
        bool isload = false;
        UIResourceLoadMgr.LoadAsset_Texture(Util.RemoveFileSuffix(mainImg, "."), new OptionalSingleParams(
        (object o) =>
        {
            isload = true;
        }), _mainImg);

        while (!isload)
        {
            yield return null;
        }
    }

    public IEnumerator StartTie(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        f_tieTimer = 0;
        b_isTieging = true;
        InvokeRepeating("Tieing", 0, 0.02f);
    }

    private void Tieing()
    {
        // Each tick comes every 0.02 s and adds 0.05, so the card needs about 20 ticks (roughly
        // 0.4 s) to land; after 10 ticks z is Lerp(-700, 0, 0.5) = -350.
        f_tieTimer += 0.05f;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Mathf.Lerp(-700, 0, f_tieTimer));
        if (f_tieTimer >= 1)
        {
            CancelInvoke("Tieing");
            b_isTieging = false;

            // Only the card that brings the panel's count down to 0 sets bIsTieOver.
            MemoryPanel.Instance.byHowManyTie--;
            if (MemoryPanel.Instance.byHowManyTie == 0)
            {
                MemoryPanel.Instance.bIsTieOver = true;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        RayClick();
    }

    /// <summary>
    /// A locked selfie shows how it unlocks; an unlocked one that is not yet the portrait is sent
    /// as the girl's head (3,18). The reply (3,19) moves the mark.
    /// </summary>
    public void RayClick()
    {
        // Clicks are ignored while this card is still sliding in or while any head request is
        // pending.
        if (b_isTieging || MemoryPanel.Instance.MemoryZiPaisScript.bIsUpdateHead)
        {
            return;
        }
        if (byIsUnLock == 0)
        {
            MainAudioSources.Instance.PlayEffectSound(eButtons.tlock);
            // The lock tip id is offset by 3000, e.g. selfie 5 shows tip 3005.
            MemoryPanel.Instance.MemoryTipPanleSct.SetLockContent(3000 + id);
            return;
        }
        MemoryPanel.Instance.MemoryTipPanleSct.NotShowTip();
        NotShowNewTip();
        // Tapping the card that is already the portrait only clears the tips and sends nothing.
        if (MemoryPanel.Instance.MemoryZiPaisScript.LastMemoryZiPaiScript == this)
        {
            return;
        }
        MainAudioSources.Instance.PlayEffectSound(eButtons.begin);

        ProtoMain.CTS_SetHead proto = new ProtoMain.CTS_SetHead();
        // type is the girl's order plus one, e.g. order 0 sends type 1.
        proto.type = (byte)(MemoryPanel.Instance.byNowGirlOrder + 1);
        proto.id = (byte)id;
        ManagerScript.Instance.m_ClientNetwork.Send(proto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SetHead);
        MemoryPanel.Instance.MemoryZiPaisScript.bIsUpdateHead = true;
        MemoryPanel.Instance.MemoryZiPaisScript.SelectMemroyZiPaiScript = this;
    }

    public void Select()
    {
        // Remembering this card lets a later tap on it be recognised as the current portrait.
        MemoryPanel.Instance.MemoryZiPaisScript.LastMemoryZiPaiScript = this;
        _selectImg.enabled = true;
    }

    public void DisSelect()
    {
        _selectImg.enabled = false;
    }

    private void NewTip()
    {
        // 1 marks a selfie not yet seen (set by the unlock reply); it shows once.
        if (PlayerPrefs.GetInt("MZP" + MemoryPanel.Instance.byNowGirlOrder + id) == 1)
        {
            // The key joins "MZP", the girl order and the id, e.g. order 1 and id 12 give
            // "MZP112". Resetting it to 0 means the marker shows only on this load.
            PlayerPrefs.SetInt("MZP" + MemoryPanel.Instance.byNowGirlOrder + id, 0);
            NewTipObj.SetActive(true);
        }
        else if (NewTipObj.activeSelf)
        {
            NewTipObj.SetActive(false);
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
