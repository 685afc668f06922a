/*
 * Builds and drives the scrolling list of picture groups for the girl selected in MemoryPanel;
 * each group (MemoryFourYH) holds a fixed array of tiles, filled in data order. InitYH creates at
 * most three groups, fills them one tile at a time, then starts the slide-in and enables dragging.
 * LoadOther adds up to three more groups per call and keeps bIsLoading set while it works.
 * StartBig, StartSmall and StartBack chain timer-driven scale animations on the shared _bigImg,
 * and each one stops the others it could overlap.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MemoryYueHuis : MonoBehaviour,GetHWInterface,StartTieInterface
{
    public DragClick DragClickScript;
    public DragMoveCtr DragMoveCtr;
    public Transform Content;
    public bool isInit;
    public List<MemoryFourYH> List_YueHui = new List<MemoryFourYH>();
    public RawImage _bigImg;
    public GameObject BigBlackObj;
    public DragMoveCtr DragMoveCtrScript;
    public MemoryYHScale MemoryYHScaleScript;
    public ScrollRect ScrollRectScript;

    private float f_timer;


    private int hasCount;
    private GameObject YHsPre;
    private short sh_countArr;
    private short sh_nowArr;


	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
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

    /// <summary>
    /// 初始化四个月绘
    /// </summary>
    /// <returns></returns>
    public IEnumerator InitYH()
    {
        // Registers this list as the panel's slide-in target and hides whatever memory view was
        // shown before.
        MemoryPanel.Instance.StartTie = this;
        MemorySingleBtns.Instance._nowMemoryObj.SetActive(false);
        MemorySingleBtns.Instance._nowMemoryObj = this.gameObject;
        this.gameObject.SetActive(true);

        // The group count is ceil(n / 4): 10 pictures give (9 / 4) + 1 = 3 groups, and 0 pictures
        // still give 1 because C# integer division truncates -1 / 4 to 0.
        sh_countArr = (short)((MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_YueHui.Length - 1) / 4 + 1);
        sh_nowArr = 0;
        int temparr = 0;
        if (sh_countArr >= 3)
        {
            temparr = 3;
        }
        else
        {
            temparr = sh_countArr;
        }

        //初始化
        if (YHsPre == null)
        {
            YHsPre = Resources.Load("Memory/YueHuis") as GameObject;
        }
        // Starts at the current list size, so groups left from an earlier call are reused and only
        // missing ones are created; each group sits 350 units below the previous one, at y 120,
        // -230 and -580.
        for (int i = List_YueHui.Count; i < temparr; i++)
        {
            GameObject tempgo = Instantiate(YHsPre);
            tempgo.transform.SetParent(Content);
            tempgo.transform.localScale=new Vector3(0.9f,0.9f,0.9f);
            tempgo.transform.localPosition = new Vector3(0, 120+i*(-350), 0);
            List_YueHui.Add(tempgo.GetComponent<MemoryFourYH>());
            sh_nowArr++;
        }


        int tempCount = 0;
        hasCount = 0;
        // tempCount walks the picture data across all tiles of all groups. Tiles past the end of
        // the data are hidden, and each SetImg is awaited, so pictures load in order.
        for (int i = 0; i < List_YueHui.Count; i++)
        {
            for (int j=0;j<List_YueHui[i].arr_yuehui.Length;j++)
            {
                if (tempCount < MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_YueHui.Length)
                {
                    List_YueHui[i].arr_yuehui[j].gameObject.SetActive(true);
                    yield return StartCoroutine(List_YueHui[i].arr_yuehui[j].SetImg(MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_YueHui[tempCount].strIcon, MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_YueHui[tempCount].strName, MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_YueHui[tempCount].id));
                    hasCount++;
                }
                else
                {
                    List_YueHui[i].arr_yuehui[j].gameObject.SetActive(false);
                }
                tempCount++;
            }
        }
        

        isInit = true;
        // The slide-in and dragging start only after every tile has its image.
        StartTie();
        DragMoveCtrScript.enabled = true;
    }

    //准备放大
    public void StartBig()
    {
        MemoryPanel.Instance.MemoryXieZhensScript.BackBtnObj.SetActive(false);
        BigBlackObj.SetActive(true);
        f_timer = 0;
        // Ten 0.1 steps, one every 0.02 s, grow the image from 0 to 0.8 in about 0.2 s; Smalling
        // is cancelled so an earlier settle does not overwrite the scale.
        InvokeRepeating("Biging", 0, 0.02f);
        CancelInvoke("Smalling");
    }
    //放大
    private void Biging()
    {
        f_timer +=0.1f;
        _bigImg.transform.localScale = new Vector3(Mathf.Lerp(0, 0.8f, f_timer), Mathf.Lerp(0, 0.8f, f_timer), 0);
        if (f_timer >= 1)
        {
            MemoryYHScaleScript.ResetRS();
            CancelInvoke("Biging");
            StartSmall();
        }
    }
    //开始缩小
    private void StartSmall()
    {
        f_timer = 0;
        InvokeRepeating("Smalling", 0, 0.02f);
    }
    //缩小
    private void Smalling()
    {
        f_timer += 0.1f;
        // Starts from 0.9, so the first tick jumps the image to about 0.89, and it then eases back
        // to 0.8, giving a small bounce after Biging.
        _bigImg.transform.localScale = new Vector3(Mathf.Lerp(0.9f, 0.8f, f_timer), Mathf.Lerp(0.9f, 0.8f, f_timer), 0);
        if (f_timer >= 1)
        {
            CancelInvoke("Smalling");
      
        }
    }

    //开始返回
    public void StartBack()
    {
        // Both growth timers are stopped first; otherwise they would keep writing the scale while
        // it shrinks.
        CancelInvoke("Biging");
        CancelInvoke("Smalling");
        f_timer = 0;

        InvokeRepeating("Bakcing", 0, 0.02f);
    }
    //返回到画框页面
    private void Bakcing()
    {
        f_timer += 0.1f;
        _bigImg.transform.localScale = new Vector3(Mathf.Lerp(0.8f, 0, f_timer), Mathf.Lerp(0.8f, 0, f_timer), 0);
        if (f_timer >= 1)
        {
            // The back button and the black backdrop come back only once the image has shrunk to
            // 0.
            MemoryPanel.Instance.MemoryXieZhensScript.BackBtnObj.SetActive(true);
            BigBlackObj.SetActive(false);
            CancelInvoke("Bakcing");
            
        }
    }

    /// <summary>
    /// 开始归位
    /// </summary>
    public void StartTie()
    {
        // Shows the unlocked count as yy.Count and the locked count as the total number of
        // pictures minus that count, both as text.
        MemoryPanel.Instance.SetUnLock(GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].yy.Count.ToString(), (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_YueHui.Length - GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].yy.Count).ToString());
        // The counter is zeroed before the groups' StartTie calls raise it once per tile, so
        // bIsTieOver turns true only when every tile's slide has finished.
        MemoryPanel.Instance.byHowManyTie = 0;
        MemoryPanel.Instance.bIsTieOver = false;
        for (int i=0;i<List_YueHui.Count;i++)
        {
            List_YueHui[i].StartTie();
        }
        CatchPoint();
    }

    //获取底部位置
    public float GetDownPos()
    {
        // Gives the bottom edge of the last group in Content space: its y minus the distance to
        // its DownPoint. It needs at least one group, since index -1 throws on an empty list.
        return List_YueHui[List_YueHui.Count - 1].transform.localPosition.y - Mathf.Abs(List_YueHui[List_YueHui.Count - 1].DownPoint.localPosition.y);
    }
    /// <summary>
    /// 抓取点
    /// </summary>
    public void CatchPoint()
    {
        DragMoveCtr.CatchPoint();
    }

    /// <summary>
    /// 可拖动
    /// </summary>
    public void SetDragTrue()
    {
        DragMoveCtrScript.StartDrag();
    }
    //位置归位
    public void PosBack()
    {
        for (int i = 0; i < List_YueHui.Count; i++)
        {
            for (int j = 0; j < List_YueHui[i].arr_yuehui.Length; j++)
            {
                // Pushes every tile back to z -700, the start of the slide-in path used by
                // StartTie.
                List_YueHui[i].arr_yuehui[j].transform.localPosition = new Vector3(List_YueHui[i].arr_yuehui[j].transform.localPosition.x, List_YueHui[i].arr_yuehui[j].transform.localPosition.y, -700);
            }
        }
    }

    #region 加载
    public bool LoadOther()
    {
        // Returns false once every group has been created; otherwise the caller gets true, and
        // bIsLoading stays set until IELoadOther ends.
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

        // Adds at most three groups: with 5 groups needed and 3 already made, tempArr becomes 5.
        if (sh_countArr - sh_nowArr >= 3)
        {
            tempArr = sh_nowArr + 3;
        }
        else
        {
            tempArr = sh_nowArr + (sh_countArr - sh_nowArr);
        }

        int countObj = List_YueHui.Count;


        for (int i = sh_nowArr; i < tempArr; i++)
        {
            GameObject tempgo = Instantiate(YHsPre);
            tempgo.transform.SetParent(Content);
            tempgo.transform.localScale =new Vector3(0.9f,0.9f,0.9f );
            // Uses the prefab loaded by InitYH and places each group at y 150 - 350 * i, so the
            // fourth group (i = 3) sits at -900.
            tempgo.transform.localPosition = new Vector3(-10, 150 + i * (- 350), 0);
            List_YueHui.Add(tempgo.GetComponent<MemoryFourYH>());
            sh_nowArr++;
        }
        yield return StartCoroutine(Commons.Instance.LoadBarScript.StopLoading(1));

        // The data index resumes after the tiles of the existing groups: three groups of four
        // tiles start at picture 12.
        int tempCount = countObj * List_YueHui[0].arr_yuehui.Length;
        hasCount = 0;
        for (int i = countObj; i < List_YueHui.Count; i++)
        {
            for (int j = 0; j < List_YueHui[i].arr_yuehui.Length; j++)
            {
                if (tempCount < MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_YueHui.Length)
                {
                    List_YueHui[i].gameObject.SetActive(true);
                    yield return StartCoroutine(List_YueHui[i].arr_yuehui[j].SetImg(MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_YueHui[tempCount].strIcon, MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_YueHui[tempCount].strName, MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_YueHui[tempCount].id));
                    // New tiles are set straight to z 0 because they are not part of the slide-in.
                    List_YueHui[i].arr_yuehui[j].transform.localPosition = new Vector3(List_YueHui[i].arr_yuehui[j].transform.localPosition.x, List_YueHui[i].arr_yuehui[j].transform.localPosition.y, 0);
                    hasCount++;
                }
                else
                {
                    List_YueHui[i].arr_yuehui[j].gameObject.SetActive(false);
                }
                tempCount++;
            }
        }
        MemoryPanel.Instance.MemoryYueHuisScript.CatchPoint();

        MemoryPanel.Instance.bIsLoading = false;
    }
    #endregion

    public void CheckNewTip()
    {
        for (int i = 0; i < List_YueHui.Count; i++)
        {
            for (int j=0;j<List_YueHui[i].arr_yuehui.Length;j++)
            {
                List_YueHui[i].arr_yuehui[j].NotShowNewTip();
            }
        }
    }
}
