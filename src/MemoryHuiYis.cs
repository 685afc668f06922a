/*
 * Builds and fills the scrolling list of memory card pages for the girl currently selected in
 * MemoryPanel. InitHY registers itself as the panel's StartTie target and creates up to three
 * MemoryMems pages from the Memory/Memorys prefab. It adds the final memory once the girl's Day
 * reaches the value in GirlDays, then fills slots from the last hy entry backwards using the
 * shared hasCount cursor. LoadOther and IELoadOther later append up to three more pages and
 * continue from that same cursor, so InitHY must run first. StartTie updates the unlock counters
 * and starts each page's fade-in, while Update forwards mouse presses to DragClick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class MemoryHuiYis : MonoBehaviour,GetHWInterface,StartTieInterface
{

	public DragClick DragClickScript;//场景中的 DragClickScript

	/// <summary>
	/// Used only by CatchPoint; DragMoveCtrScript below is a separate field that handles enabling,
	/// StartDrag and LoadMove.
	/// </summary>
	public DragMoveCtr DragMoveCtr;
	
	/// <summary>
	/// Parent of every instantiated page; the page positions set in InitHY and IELoadOther are
	/// local to it.
	/// </summary>
	public Transform Content;

    /// <summary>
    /// 初始化完成标记
    /// </summary>	
    public  bool isInit;

    /// <summary>
    /// One entry per instantiated page, in creation order; fills index it by page and slot, and
    /// GetDownPos reads its last element.
    /// </summary>
    [HideInInspector]
    public List<MemoryMems> List_MemoryMems = new List<MemoryMems>();

    public DragMoveCtr DragMoveCtrScript;//脚本赋值

    /// <summary>
    /// 回忆数量
    /// </summary>
    private int hasCount = 0;

    /// <summary>
    /// Page prefab, loaded once by InitHY and reused by IELoadOther.
    /// </summary>
    private GameObject MMsPre;

    /// <summary>
    /// Total pages needed for the girl's hy list, at three cards per page.
    /// </summary>
    private short sh_countArr;
    /// <summary>
    /// Pages created so far; LoadOther returns false once this reaches sh_countArr.
    /// </summary>
    private short sh_nowArr;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	    // Press and release are forwarded every frame so DragClick can run its press and release
	    // raycasts.
	    if (Input.GetMouseButtonDown(0))
	    {
            DragClickScript.PressRay();
	    }
        else if (Input.GetMouseButtonUp(0))
        {
            DragClickScript.UnPressRay();
        }
	    	    
	}

	public  IEnumerator InitHY()
	{
        #region ==当无法加载数据时进入

        // Registering here lets MemoryOptionEvent call StartTie and CatchPoint on this object
        // through the panel.
        MemoryPanel.Instance.OptionsObj.SetActive(true);

	    MemoryPanel.Instance.StartTie = this;

        // With nothing collected no pages are built; isInit is still set so waiting code can
        // continue.
        if (GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy.Count == 0)
	    {
	        isInit = true;
            yield break;
	    }

        #endregion

	    // Ceiling division by three: 7 entries give (7-1)/3+1 = 3 pages, 3 entries give 1.
	    sh_countArr = (byte)((GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy.Count-1)/3+1);
        sh_nowArr = 0;

		int temparr = 0;

	    // At most three pages are created up front; the rest are added on demand by LoadOther.
	    if (sh_countArr >= 3)
	    {
	        temparr = 3;
	    }
		else
		{
			temparr=sh_countArr;
		}
		if(MMsPre==null)
		{
			MMsPre = Resources.Load("Memory/Memorys") as GameObject;
		}

        // Starts from the existing page count, so pages left from an earlier call are reused
        // instead of being created again.
        for (int i = List_MemoryMems.Count; i < temparr; i++)
        {
            GameObject temp = Instantiate<GameObject>(MMsPre);
            temp.transform.SetParent(Content);

            temp.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            // Pages stack downward 360 units apart: page 0 at y=170, page 1 at y=-190, page 2 at
            // y=-550.
            temp.transform.localPosition = new Vector3(-14, 170 + i * -360, 0);

            List_MemoryMems.Add(temp.GetComponent<MemoryMems>());
            sh_nowArr++;
        }


		int tempCount = 0;

		
		// GirlDays is an array indexed by girl order; its day field is compared below with the
		// girl's current Day.
		TextAsset GGDText = Instantiate(Resources.Load("GirlDays")) as TextAsset;
		JsonData GGDJson = JsonMapper.ToObject(GGDText.text);
		byte tempEndDay =  (byte)(int)GGDJson[MemoryPanel.Instance.byNowGirlOrder]["day"];
		bool tempHasLast = false;
		// Searches for an entry whose id equals ush_huiyiCount, which GetJson sets from the size
		// of the girl's hy JSON array.
		for (int k = 0; k < GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy.Count; k++)
		{
			if (GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy[k].id == MemoryPanel.Instance.ush_huiyiCount)
			{
				tempHasLast = true;
			}
		}
		// The ownership check stops the final memory from being added twice when this runs again.
		if(GameMain.m_GirlInfo[MemoryPanel.Instance.byNowGirlOrder].Day>=tempEndDay
			&& !tempHasLast)
		{
			// The added item is type 1, recorded both in the role data and in the selector's
			// dic_HY, so StartTie counts it as unlocked.
			ProtoLogin.Collect_Item temp = new ProtoLogin.Collect_Item();
			temp.id = MemoryPanel.Instance.ush_huiyiCount;
			temp.type = 1;
			temp.count = 0;
			GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy.Add( temp );
			MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY.Add(temp.id,temp.type);	
		}


        // Cursor into hy, shared with IELoadOther, that counts down to -1; cards are therefore
        // filled from the end of the list backwards.
        hasCount = GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy.Count-1;

        #region ==开始赋值

        // With 4 entries and two 3-slot pages, the slots receive hy[3], hy[2], hy[1], hy[0], and
        // the last two slots are hidden.
        for (int i = 0; i < List_MemoryMems.Count; i++)
        {
            for (int j = 0; j < List_MemoryMems[i].arr_mhy.Length; j++)
            {
                if (hasCount >= 0)
                {
                    // Collected ids start at 1 while arr_HuiYi is zero-based, so id 5 reads
                    // arr_HuiYi[4].
                    tempCount = GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy[hasCount].id - 1;
                    // Each slot's load is awaited in turn, so isInit is set only after every card
                    // has been filled.
                    yield return StartCoroutine(List_MemoryMems[i].arr_mhy[j].InitValue(
                                                 MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_HuiYi[tempCount].strIcon,
                                                 MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_HuiYi[tempCount].strName,
                                                 MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_HuiYi[tempCount].iMoney,
                                                 MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_HuiYi[tempCount].id));
                    hasCount--;
                }
                else
                {
                    List_MemoryMems[i].arr_mhy[j].gameObject.SetActive(false);
                }
            }
        }

        #endregion

	    isInit = true;
	}

    //执行回忆淡入动画
	public void StartTie()
	{
	    // Counts only type-1 entries as unlocked; the locked figure is the JSON hy total minus
	    // that, e.g. 12 entries with 5 unlocked show 5 and 7.
	    short count = 0;

	    for (int i = 0; i < GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy.Count; i++)
	    {
	        if (GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy[i].type == 1)
	        {
                count++;
            }	        
	    }

        MemoryPanel.Instance.SetUnLock("" + count,
            (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_HuiYi.Length - count) + "");

        #region ==无法加载MM

        // With no pages there is nothing to animate, but the counters above have already been
        // updated.
        if (List_MemoryMems.Count == 0)
		{
		    return;
		}

        #endregion
		
		// Reset before the pages run; each MemoryMems.StartTie increments byHowManyTie per slot
		// and shows a slot only while it stays within the hy count.
		MemoryPanel.Instance.byHowManyTie = 0;
		MemoryPanel.Instance.bIsTieOver = false;
		for ( int i = 0; i < List_MemoryMems.Count; i++ )
		{
			List_MemoryMems[i].StartTie ();
		}

	    // After the fade-ins start, the view returns to the first page and dragging is enabled.
	    CatchPoint();
        DragMoveCtrScript.enabled = true;
	}

	// 获得底部的位置用于计算滑动卡点产生的误差
	public float GetDownPos()
	{
        // Needs at least one page. The last page's y minus how far its DownPoint sits from it,
        // e.g. a page at -550 with DownPoint at -200 gives -750.
        return List_MemoryMems[List_MemoryMems.Count - 1].transform.localPosition.y - Mathf.Abs(List_MemoryMems[List_MemoryMems.Count - 1].DownPoint.localPosition.y);
	}

	//让视角回到第一个
	public void CatchPoint()
	{
        if (List_MemoryMems.Count == 0)
        {
            return;
        }

		DragMoveCtr.CatchPoint();
	}

	public void SetDragTrue()
	{
		DragMoveCtrScript.StartDrag();
	}

	/// <summary>
	/// Pushes every slot to z=-700 while keeping x and y, the same depth MemoryMems.StartTie places
	/// slots at before their fade-in.
	/// </summary>
	public void PosBack() {

		for(int i=0;i<List_MemoryMems.Count;i++)
		{
			for(int j=0;j<List_MemoryMems[i].arr_mhy.Length;j++)
			{
				List_MemoryMems[i].arr_mhy[j].transform.localPosition = new Vector3(List_MemoryMems[i].arr_mhy[j].transform.localPosition.x,List_MemoryMems[i].arr_mhy[j].transform.localPosition.y,-700);
			}
		}
	}

    #region ==循环加载对象

    /// <summary>
    /// Otherwise sets bIsLoading, nudges the drag view, shows the load bar and starts IELoadOther,
    /// which clears bIsLoading when finished.
    /// </summary>
    public bool LoadOther()
    {
        if (sh_nowArr >= sh_countArr)
        {
            return false;
        }

        MemoryPanel.Instance.bIsLoading = true;
        DragMoveCtrScript.LoadMove(80.0f);
        Commons.Instance.CreateLoadBar();

        StartCoroutine(IELoadOther());

        return true;
    }

    private IEnumerator IELoadOther()
    {
        int tempArr = 0;

        // Adds at most three pages per call: with 5 pages needed and 3 already made, tempArr
        // becomes 5.
        if (sh_countArr - sh_nowArr >= 3)
        {
            tempArr = sh_nowArr + 3;
        }
        else
        {
            tempArr = sh_nowArr + (sh_countArr - sh_nowArr);
        }

        // Only pages added in this call are filled below, starting from this index.
        int countObj = List_MemoryMems.Count;

        for (int i = sh_nowArr; i < tempArr; i++)
        {
            GameObject temp = Instantiate<GameObject>(MMsPre);

            temp.transform.SetParent(Content);

            temp.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            // Same 360-unit spacing as InitHY, continuing from page index i.
            temp.transform.localPosition = new Vector3(-10, 150 + i * -360, 0);

            List_MemoryMems.Add(temp.GetComponent<MemoryMems>());
            sh_nowArr++;
        }

        // The new cards are filled only after the load bar has finished.
        yield return 
            StartCoroutine(Commons.Instance.LoadBarScript.StopLoading(1f));

        // tempCount is set from the collected id-1 for each card, as in InitHY.
        int tempCount = 0;

        for (int i = countObj; i < List_MemoryMems.Count; i++)
        {
            for (int j = 0; j < List_MemoryMems[i].arr_mhy.Length; j++)
            {
                // Continues from wherever InitHY or an earlier call left hasCount.
                if (hasCount >= 0)
                {
                    List_MemoryMems[i].gameObject.SetActive(true);

                    tempCount = GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy[hasCount].id - 1;

                    yield return StartCoroutine(List_MemoryMems[i].arr_mhy[j].InitValue(
                                               MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_HuiYi[tempCount].strIcon,
                                               MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_HuiYi[tempCount].strName,
                                               MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_HuiYi[tempCount].iMoney,
                                               MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].arr_HuiYi[tempCount].id));
                    // New pages are not passed to MemoryMems.StartTie here, so each filled slot is
                    // set to z=0 directly.
                    List_MemoryMems[i].arr_mhy[j].transform.localPosition = new Vector3(List_MemoryMems[i].arr_mhy[j].transform.localPosition.x,
                        List_MemoryMems[i].arr_mhy[j].transform.localPosition.y,0);
                    hasCount--;
                }
                else
                {
                    List_MemoryMems[i].arr_mhy[j].gameObject.SetActive(false);
                }
            }
        }

        // Returns the view through the panel's reference, then clears the loading flag that
        // LoadOther set.
        MemoryPanel.Instance.MemorHuiYisScript.CatchPoint();

        MemoryPanel.Instance.bIsLoading = false;
    }

    #endregion
}
