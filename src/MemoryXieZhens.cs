/*
 * Builds and animates the scrolling photo gallery for the selected girl, with three photos per
 * MemoryFourXZ row. InitXZ creates up to three rows, fills the slots one at a time through
 * MemoryXieZhen.SetImg, and then starts the fly-in and dragging. LoadOther appends up to three
 * more rows behind a loading bar while bIsLoading is set. StartBig grows a clicked photo in
 * _bigImg and settles it at the centre; StartBack shrinks it away. b_isBig blocks slot clicks in
 * the meantime. All three animations share f_timer, which is why StartBack cancels the grow and
 * settle steps first.
 */
using ProtoDate;
using ProtoMain;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;

public class MemoryXieZhens : MonoBehaviour,GetHWInterface,StartTieInterface
{
    public DragClick DragClickScript;
    public DragMoveCtr DragMoveCtr;
    public Transform Content;
    [HideInInspector]
    public MemoryXieZhen NowXieZhenScript;
    public bool isInit;
    public UnityEngine.UI.RawImage _bigImg;
    public GameObject BigBlackObj;
    public DragMoveCtr DragMoveCtrScript;
    public GameObject BackBtnObj;
    public GameObject ShareBtnObj;
    public ShareTypeCt ShareTypeCtScript;
    public UnityEngine.UI.ScrollRect ScrollRectScript;
    public MemoryXZScale MemoryXZScaleScript;
    public int iWitchXZ;
    public string m_ChoicePath;
    public List<MemoryFourXZ> List_XieZhen = new List<MemoryFourXZ>();
    public bool bIsInShare;

    float f_timer;
    int hasCount;
    bool b_isBig = false;
    GameObject XZsPre;
    Vector2 v2_scaleOri;
    Vector2 v2_backOriPos;
    short sh_countArr;
    short sh_nowArr;

    void Start()
    {
    }
    
    void Update()
    {
        // Mouse press and release go to DragClickScript every frame, whatever is under the
        // pointer.
        if (Input.GetMouseButtonDown(0))
        {
            DragClickScript.PressRay();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            DragClickScript.UnPressRay();
        }
    }

    public IEnumerator InitXZ()
    {
        // Registers this gallery as the panel's fly-in target and makes it the visible memory
        // view, hiding the previous one.
        MemoryPanel.Instance.StartTie = this;
        MemorySingleBtns.Instance._nowMemoryObj.SetActive(false);
        MemorySingleBtns.Instance._nowMemoryObj = gameObject;
        gameObject.SetActive(true);
        // Row count is the ceiling of photos / 3: 7 photos give (7 - 1) / 3 + 1 = 3 rows, and 1
        // photo gives 1.
        sh_countArr = (short)((MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen.Length - 1) / 3 + 1);
        sh_nowArr = 0;
        int temparr = 0;
        // Only the first three rows are built here; LoadOther adds the rest.
        if (sh_countArr >= 3)
        {
            temparr = 3;
        }
        else
        {
            temparr = sh_countArr;
        }
        if (XZsPre == null)
        {
            XZsPre = Resources.Load("Memory/XieZhens") as GameObject;
        }
        // Starting at List_XieZhen.Count reuses rows from an earlier call; new rows sit 290 units
        // apart from y 150 (150, -140, -430).
        for (int j = List_XieZhen.Count; j < temparr; j++)
        {
            GameObject GO = Instantiate(XZsPre);
            GO.transform.SetParent(Content);
            GO.transform.localScale = Vector3.one;
            GO.transform.localPosition = new Vector3(0, 150 + j * -290, 0);
            List_XieZhen.Add(GO.GetComponent<MemoryFourXZ>());
            sh_nowArr++;
        }
        int tempCount = 0;
        hasCount = 0;
        // tempCount walks the photo data in row order, so with three slots per row, slot k of row
        // j shows photo j * 3 + k. Slots past the last photo are hidden, and each SetImg is
        // awaited in turn.
        for (int j = 0; j < List_XieZhen.Count; j++)
        {
            for (int k = 0; k < List_XieZhen[j].arr_XieZhen.Length; k++)
            {
                if (tempCount < MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen.Length)
                {
                    List_XieZhen[j].arr_XieZhen[k].gameObject.SetActive(true);
                    yield return StartCoroutine(List_XieZhen[j].arr_XieZhen[k].SetImg(MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen[tempCount].strName,
                    MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen[tempCount].id));
                    hasCount++;
                }
                else
                {
                    List_XieZhen[j].arr_XieZhen[k].gameObject.SetActive(false);
                }
                tempCount++;
            }
        }
        // isInit becomes true only after every slot has loaded; the fly-in and dragging start
        // after that.
        isInit = true;
        StartTie();
        DragMoveCtrScript.enabled = true;
    }

    public void StartBig()
    {
        b_isBig = true;
        BackBtnObj.SetActive(false);
        BigBlackObj.SetActive(true);
        f_timer = 0;
        InvokeRepeating("Biging", 0, 0.02f);
    }

    void Biging()
    {
        f_timer += 0.05f;
        // Grow step: 0.05 per 0.02 s tick scales from 0 to 1.1 in 20 ticks, then the settle step
        // begins.
        _bigImg.transform.localScale = new Vector3(Mathf.Lerp(0, 1.1f, f_timer), Mathf.Lerp(0, 1.1f, f_timer), 0);
        if (f_timer >= 1)
        {
            CancelInvoke("Biging");
            StartSmall();
        }
    }

    void StartSmall()
    {
        v2_backOriPos = _bigImg.transform.localPosition;
        f_timer = 0;
        InvokeRepeating("Smalling", 0, 0.02f);
    } 

    void Smalling()
    {
        f_timer += 0.1f;
        // The settle step runs 10 ticks, easing scale from 1.2 toward 1.1 (the first tick gives
        // 1.19) while moving the image to the centre.
        _bigImg.transform.localScale = new Vector3(Mathf.Lerp(1.2f, 1.1f, f_timer), Mathf.Lerp(1.2f, 1.1f, f_timer), 0);
        _bigImg.transform.localPosition = new Vector3(Mathf.Lerp(v2_backOriPos.x, 0, f_timer), Mathf.Lerp(v2_backOriPos.y, 0, f_timer), 1);
        if (f_timer >= 1)
        {
            ShareBtnObj.SetActive(true);
            CancelInvoke("Smalling");
        }
    }

    public void StartBack()
    {
        // Shrinks from the current scale, so closing also works partway through the grow.
        v2_scaleOri = _bigImg.transform.localScale;
        CancelInvoke("Biging");
        CancelInvoke("Smalling");
        f_timer = 0;
        InvokeRepeating("Bakcing", 0, 0.02f);
    }

    void Bakcing()
    {
        f_timer += 0.1f;
        _bigImg.transform.localScale = new Vector3(Mathf.Lerp(v2_scaleOri.x,0, f_timer), Mathf.Lerp(v2_scaleOri.y, 0, f_timer), 0);
        if (f_timer >= 1)
        {
            // Once shrunk, the pinch zoom and the buttons are reset and b_isBig is cleared, so
            // slots take clicks again.
            MemoryXZScaleScript.ResetRS();
            ShareBtnObj.SetActive(false);
            BackBtnObj.SetActive(true);
            BigBlackObj.SetActive(false);
            CancelInvoke("Bakcing");
            b_isBig = false;
        }
    }

    public void StartTie()
    {
        // Unlocked count is the size of the role's collected xz list; locked count is the total
        // photos minus that.
        MemoryPanel.Instance.SetUnLock((GameMain.m_RoleData.Collect_List[(int)MemoryPanel.Instance.byNowGirlOrder].xz.Count).ToString(),
            (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen.Length-GameMain.m_RoleData.Collect_List[(int)MemoryPanel.Instance.byNowGirlOrder].xz.Count).ToString());
        // Reset before the rows start, so counts from an earlier pass don't carry over.
        MemoryPanel.Instance.byHowManyTie = 0;
        MemoryPanel.Instance.bIsTieOver = false;
        for (int i = 0; i < List_XieZhen.Count; i++)
        {
            List_XieZhen[i].StartTie();
        }
        CatchPoint();
    }

    public float GetDownPos()
    {
        // Bottom edge of the last row: a row at -430 with DownPoint at -150 gives -430 - 150 =
        // -580.
        return List_XieZhen[List_XieZhen.Count - 1].transform.localPosition.y - Mathf.Abs(List_XieZhen[List_XieZhen.Count - 1].DownPoint.localPosition.y);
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
        for (int i = 0; i < List_XieZhen.Count; i++)
        {
            for (int j = 0; j < List_XieZhen[i].arr_XieZhen.Length; j++)
            {
                List_XieZhen[i].arr_XieZhen[j].transform.localPosition = new Vector3(List_XieZhen[i].arr_XieZhen[j].transform.localPosition.x, List_XieZhen[i].arr_XieZhen[j].transform.localPosition.y, -700);
            }
        }
    }
    public bool LoadOther()
    {
        // Once every row exists, this returns false and starts nothing.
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
        int tempArr = 0;
        // Adds at most three rows: with 5 rows needed and 3 built, tempArr is 3 + 2 = 5.
        if (sh_countArr - sh_nowArr >= 3)
        {
            tempArr = sh_nowArr + 3;
        }
        else
        {
            tempArr = sh_nowArr + (sh_countArr - sh_nowArr);
        }
        int countObj = List_XieZhen.Count;
        for (int i = sh_nowArr; i < tempArr; i++)
        {
            GameObject GO = Instantiate(XZsPre);
            GO.transform.SetParent(Content);
            GO.transform.localScale = Vector3.one;
            GO.transform.localPosition = new Vector3(-10, 150 + i * -290, 0);
            List_XieZhen.Add(GO.GetComponent<MemoryFourXZ>());
            sh_nowArr++;
        }
        yield return StartCoroutine(Commons.Instance.LoadBarScript.StopLoading(1));
        // The data index resumes at three photos per existing row, so 3 rows resume at photo 9.
        int tempCount = countObj * 3;
        hasCount = 0;
        for (int j = countObj; j < List_XieZhen.Count; j++)
        {
            for (int k = 0; k < List_XieZhen[j].arr_XieZhen.Length; k++)
            {
                if (tempCount < MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen.Length)
                {
                    List_XieZhen[j].gameObject.SetActive(true);
                    yield return StartCoroutine(List_XieZhen[j].arr_XieZhen[k].SetImg(MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen[tempCount].strName,
                    MemoryPanel.Instance.MemoryMainScript.arr_MMZS[(int)MemoryPanel.Instance.byNowGirlOrder].arr_XieZhen[tempCount].id));
                    // New slots go straight to z 0, so they appear in place without a fly-in.
                    List_XieZhen[j].arr_XieZhen[k].transform.localPosition = new Vector3(List_XieZhen[j].arr_XieZhen[k].transform.localPosition.x, List_XieZhen[j].arr_XieZhen[k].transform.localPosition.y, 0);
                    hasCount++;
                }
                else
                {
                    List_XieZhen[j].arr_XieZhen[k].gameObject.SetActive(false);
                }
                tempCount++;
            }
        }
        // Drag bounds are recomputed for the taller content before loading is cleared.
        MemoryPanel.Instance.MemoryXieZhensScript.CatchPoint();
        MemoryPanel.Instance.bIsLoading = false;
    }

    public void CheckNewTip()
    {
        for (int i = 0; i < List_XieZhen.Count; i++)
        {
            for (int j = 0; j < List_XieZhen[i].arr_XieZhen.Length; j++)
            {
                List_XieZhen[i].arr_XieZhen[j].NotShowNewTip();
            }
        }
    }
    public bool IsBig
    {
        get { return b_isBig; }
    }
}
