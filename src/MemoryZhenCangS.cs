/*
 * Shows the current girl's treasured-video cards as rows of three under Content. InitZC makes this
 * the visible tab, builds up to three rows, fills them one card at a time and then starts the
 * tie-in through StartTie. LoadOther adds up to three more rows per call until sh_countArr rows
 * exist. MemoryPanel holds the shared state: the active StartTie target, the tie counters, and
 * bIsLoading while rows are being added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Treasured-video tab: rows of three cards in id order (the unlock reply finds a card at
/// [(id - 1) / 3].arr_ZC[(id - 1) % 3]), built three rows at a time and extended on demand.
/// </summary>
public class MemoryZhenCangS : MonoBehaviour, GetHWInterface, StartTieInterface
{
    public DragClick DragClickScript;
    public DragMoveCtr DragMoveCtr;
    public Transform Content;
    public bool isInit;
    public List<MemoryThreeZC> List_MemoryZCS = new List<MemoryThreeZC>();
    public DragMoveCtr DragMoveCtrScript;

    GameObject ZCsPre;
    /// <summary>
    /// Rows needed for all cards, from (count - 1) / 3 + 1: 7 cards give 3 rows, and 0 cards still
    /// give 1.
    /// </summary>
    short sh_countArr;
    /// <summary>
    /// Rows added by AddRow since the last InitZC; LoadOther stops once this reaches sh_countArr.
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

    public IEnumerator InitZC()
    {
        MemoryPanel.Instance.StartTie = this;
        MemorySingleBtns.Instance._nowMemoryObj.SetActive(false);
        MemorySingleBtns.Instance._nowMemoryObj = gameObject;
        gameObject.SetActive(true);
        sh_countArr = (short)((MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_ZhenCang.Length - 1) / 3 + 1);
        sh_nowArr = 0;
        int temparr = sh_countArr >= 3 ? 3 : sh_countArr;
        if (ZCsPre == null)
        {
            ZCsPre = Resources.Load("Memory/ZhenCangs") as GameObject;
        }
        // Starts at the rows already built, so a repeated init reuses them and adds only the
        // missing ones, up to three.
        for (int i = List_MemoryZCS.Count; i < temparr; i++)
        {
            AddRow(i, 0, 150);
        }
        // isInit is set and the tie-in started only after every card has been filled.
        yield return StartCoroutine(FillRows(0));
        isInit = true;
        StartTie();
        DragMoveCtrScript.enabled = true;
    }

    void AddRow(int i, float x, float y)
    {
        GameObject GO = Instantiate(ZCsPre);
        GO.transform.SetParent(Content);
        GO.transform.localScale = Vector3.one;
        // Rows stack 290 units apart going down from y: with y 150, row 2 lands at 150 - 580 =
        // -430.
        GO.transform.localPosition = new Vector3(x, y + i * -290, 0);
        List_MemoryZCS.Add(GO.GetComponent<MemoryThreeZC>());
        sh_nowArr++;
    }

    /// <summary>
    /// Fills the cards of the rows from firstRow on; cards past the end of the list are hidden.
    /// </summary>
    IEnumerator FillRows(int firstRow)
    {
        MemoryDetal[] arr = MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_ZhenCang;
        // Index into arr, counting three cards per row, so row 2 starts at card 6. With 7 cards in
        // 3 rows, cards 0 to 6 are shown and 7 and 8 are hidden.
        int tempCount = firstRow * 3;
        for (int i = firstRow; i < List_MemoryZCS.Count; i++)
        {
            for (int j = 0; j < List_MemoryZCS[i].arr_ZC.Length; j++)
            {
                if (tempCount < arr.Length)
                {
                    List_MemoryZCS[i].arr_ZC[j].gameObject.SetActive(true);
                    // Each card's InitValue is awaited before the next card starts, so the cards
                    // fill one by one.
                    yield return StartCoroutine(List_MemoryZCS[i].arr_ZC[j].InitValue(arr[tempCount].strIcon, arr[tempCount].strName, arr[tempCount].iMoney, arr[tempCount].id));
                }
                else
                {
                    List_MemoryZCS[i].arr_ZC[j].gameObject.SetActive(false);
                }
                tempCount++;
            }
        }
    }

    public void StartTie()
    {
        // The panel is given the number of unlocked entries for the current girl and the number
        // still locked.
        MemoryPanel.Instance.SetUnLock(GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].zc.Count.ToString(),
            (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_ZhenCang.Length - GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].zc.Count).ToString());
        MemoryPanel.Instance.byHowManyTie = 0;
        MemoryPanel.Instance.bIsTieOver = false;
        for (int i = 0; i < List_MemoryZCS.Count; i++)
        {
            List_MemoryZCS[i].StartTie();
        }
        CatchPoint();
    }

    public float GetDownPos()
    {
        // Lowest content point: the last row's y less the depth of its DownPoint, e.g. -430 - 120
        // = -550. It needs at least one row.
        return List_MemoryZCS[List_MemoryZCS.Count - 1].transform.localPosition.y - Mathf.Abs(List_MemoryZCS[List_MemoryZCS.Count - 1].DownPoint.localPosition.y);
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
        for (int i = 0; i < List_MemoryZCS.Count; i++)
        {
            for (int j = 0; j < List_MemoryZCS[i].arr_ZC.Length; j++)
            {
                Transform card = List_MemoryZCS[i].arr_ZC[j].transform;
                // Pushes every card back to z -700 and keeps its x and y.
                card.localPosition = new Vector3(card.localPosition.x, card.localPosition.y, -700);
            }
        }
    }

    public bool LoadOther()
    {
        // Returns false when every needed row already exists, so the caller knows nothing more
        // will load.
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
        // Adds at most three rows: with 8 rows needed and 3 built, it adds rows 3 to 5.
        int tempArr = sh_nowArr + Mathf.Min(3, sh_countArr - sh_nowArr);
        // The row count before adding, so FillRows fills only the new rows.
        int countObj = List_MemoryZCS.Count;
        for (int i = sh_nowArr; i < tempArr; i++)
        {
            AddRow(i, -10, 150);
        }
        yield return StartCoroutine(Commons.Instance.LoadBarScript.StopLoading(1));
        yield return StartCoroutine(FillRows(countObj));
        // The new rows take no part in the slide-in: their cards sit at z 0 at once.
        for (int i = countObj; i < List_MemoryZCS.Count; i++)
        {
            for (int j = 0; j < List_MemoryZCS[i].arr_ZC.Length; j++)
            {
                Transform card = List_MemoryZCS[i].arr_ZC[j].transform;
                card.localPosition = new Vector3(card.localPosition.x, card.localPosition.y, 0);
            }
        }
        CatchPoint();
        // Cleared only after the new rows are filled and the drag point is caught again.
        MemoryPanel.Instance.bIsLoading = false;
    }
}
