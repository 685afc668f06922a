/*
 * Shows the current girl's selfies as single cards, three per line, under Content. InitZP makes
 * this the visible tab, builds up to nine cards, fills them one at a time and runs StartTie.
 * StartTie sends every card in from z -700 and counts each one in MemoryPanel.byHowManyTie.
 * LoadOther adds up to three lines per call until sh_countArr lines exist, and
 * MemoryPanel.bIsLoading is set while it does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Selfie tab: one card per selfie of the current girl, three to a line, built three lines at a
/// time and extended on demand. An unlocked selfie can be set as the girl's portrait.
/// </summary>
public class MemoryZiPais : MonoBehaviour, GetHWInterface, StartTieInterface
{
    public DragClick DragClickScript;
    public DragMoveCtr DragMoveCtr;
    public Transform Content;
    public bool isInit;
    public List<MemoryZiPai> List_MemoryZiPai = new List<MemoryZiPai>();
    public DragMoveCtr DragMoveCtrScript;
    [HideInInspector]
    public MemoryZiPai SelectMemroyZiPaiScript;//等待服务器确认的自拍
    [HideInInspector]
    public MemoryZiPai LastMemoryZiPaiScript;//当前头像的自拍
    [HideInInspector]
    public bool bIsUpdateHead;//设置头像已发送

    GameObject ZPPre;
    /// <summary>
    /// Lines needed for all selfies, from (count - 1) / 3 + 1: 20 selfies need 7 lines.
    /// </summary>
    short sh_countArr;
    /// <summary>
    /// Lines built, recomputed as the card count divided by three after each build.
    /// </summary>
    short sh_nowArr;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            DragClickScript.PressRay();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            DragClickScript.UnPressRay();
        }
    }

    public IEnumerator InitZP()
    {
        MemoryPanel.Instance.StartTie = this;
        MemorySingleBtns.Instance._nowMemoryObj.SetActive(false);
        MemorySingleBtns.Instance._nowMemoryObj = gameObject;
        gameObject.SetActive(true);
        sh_countArr = (short)((MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_ZiPai.Length - 1) / 3 + 1);
        sh_nowArr = 0;
        if (ZPPre == null)
        {
            ZPPre = Resources.Load("Memory/ZiPai") as GameObject;
        }
        // At most nine cards on the first build. Cards that already exist are kept, so a repeated
        // init adds none when nine or more are built.
        int tempCount = Mathf.Min(sh_countArr, (short)3) * 3;
        for (int i = List_MemoryZiPai.Count; i < tempCount; i++)
        {
            AddCard(i, 0, 150);
        }
        sh_nowArr = (short)(List_MemoryZiPai.Count / 3);
        yield return StartCoroutine(FillCards(0));
        isInit = true;
        StartTie();
        DragMoveCtrScript.enabled = true;
    }

    void AddCard(int i, float x, float y)
    {
        GameObject GO = Instantiate(ZPPre);
        GO.transform.SetParent(Content);
        GO.transform.localScale = Vector3.one;
        // Columns sit at x - 250, x and x + 250 by i % 3, and lines are 290 apart: with x 0 and y
        // 150, card 4 lands at (0, -140).
        GO.transform.localPosition = new Vector3(x + (i % 3 - 1) * 250, y + i / 3 * -290, 0);
        List_MemoryZiPai.Add(GO.GetComponent<MemoryZiPai>());
    }

    /// <summary>
    /// Fills the cards from first on; cards past the end of the list are hidden.
    /// </summary>
    IEnumerator FillCards(int first)
    {
        MemoryDetal[] arr = MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_ZiPai;
        if (first == 0)
        {
            // A full refill drops the remembered portrait card before the cards are set up again.
            LastMemoryZiPaiScript = null;
        }
        for (int i = first; i < List_MemoryZiPai.Count; i++)
        {
            // Cards map one-to-one onto arr by index; cards past its end are hidden, not
            // destroyed.
            if (i < arr.Length)
            {
                List_MemoryZiPai[i].gameObject.SetActive(true);
                yield return StartCoroutine(List_MemoryZiPai[i].InitValue(arr[i].strIcon, arr[i].strName, arr[i].id));
            }
            else
            {
                List_MemoryZiPai[i].gameObject.SetActive(false);
            }
        }
    }

    public void StartTie()
    {
        MemoryPanel.Instance.SetUnLock(GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].zp.Count.ToString(),
            (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_ZiPai.Length - GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].zp.Count).ToString());
        MemoryPanel.Instance.byHowManyTie = 0;
        MemoryPanel.Instance.bIsTieOver = false;
        for (int i = 0; i < List_MemoryZiPai.Count; i++)
        {
            // One count per card started, whether it is shown or hidden.
            MemoryPanel.Instance.byHowManyTie++;
            Transform card = List_MemoryZiPai[i].transform;
            card.localPosition = new Vector3(card.localPosition.x, card.localPosition.y, -700);
            // The cards start together and are not awaited; the argument is 0, 0.2 or 0.4
            // depending on the column.
            StartCoroutine(List_MemoryZiPai[i].StartTie(i % 3 * 0.2f));
        }
        CatchPoint();
    }

    public float GetDownPos()
    {
        MemoryZiPai last = List_MemoryZiPai[List_MemoryZiPai.Count - 1];
        // Lowest content point: the last card's y less the depth of its DownPoint. It needs at
        // least one card.
        return last.transform.localPosition.y - Mathf.Abs(last.DownPoint.localPosition.y);
    }

    public void CatchPoint()
    {
        DragMoveCtr.CatchPoint();
    }

    public void SetDragTrue()
    {
        DragMoveCtrScript.StartDrag();
    }

    public void PosBack()
    {
        for (int i = 0; i < List_MemoryZiPai.Count; i++)
        {
            Transform card = List_MemoryZiPai[i].transform;
            card.localPosition = new Vector3(card.localPosition.x, card.localPosition.y, -700);
        }
    }

    public bool LoadOther()
    {
        // Returns false when every needed line already exists.
        if (sh_nowArr >= sh_countArr)
        {
            return false;
        }
        MemoryPanel.Instance.bIsLoading = true;
        Commons.Instance.CreateLoadBar();
        StartCoroutine(IELoadOther());
        return true;
    }

    IEnumerator IELoadOther()
    {
        int countObj = List_MemoryZiPai.Count;
        // Builds up to three more lines. With 20 selfies and 3 lines built, this gives 18 cards;
        // the next call gives 21, and FillCards hides card 20.
        int tempCount = (sh_nowArr + Mathf.Min(3, sh_countArr - sh_nowArr)) * 3;
        for (int i = countObj; i < tempCount; i++)
        {
            // New cards are offset by -10, so their columns sit at -260, -10 and 240.
            AddCard(i, -10, 150);
        }
        sh_nowArr = (short)(List_MemoryZiPai.Count / 3);
        yield return StartCoroutine(Commons.Instance.LoadBarScript.StopLoading(1));
        // Fills only the new cards, starting from the card count before adding.
        yield return StartCoroutine(FillCards(countObj));
        CatchPoint();
        MemoryPanel.Instance.bIsLoading = false;
    }

    public void CheckNewTip()
    {
        for (int i = 0; i < List_MemoryZiPai.Count; i++)
        {
            // Calls NotShowNewTip on every built card, hidden ones included.
            List_MemoryZiPai[i].NotShowNewTip();
        }
    }
}
