/*
 * One page of memory card slots; StartTie shows each slot whose running count stays within the
 * girl's hy count, moves it to z=-700, and starts its fade-in staggered 0.2 seconds per slot.
 */
using UnityEngine;

public class MemoryMems : MonoBehaviour
{

    public MemoryHuiYi[] arr_mhy;

    public Transform DownPoint; 

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// 开始执行非独有
    /// </summary>
	public void StartTie()
	{
	    for (int i = 0; i < arr_mhy.Length; i++)
	    {
	        // The counter is shared across pages, so with three slots per page the second page's
	        // first slot is number 4.
	        MemoryPanel.Instance.byHowManyTie++;
            if(MemoryPanel.Instance.byHowManyTie <=GameMain.m_RoleData.Collect_List[MemoryPanel.Instance.byNowGirlOrder].hy.Count)
            arr_mhy[i].gameObject.SetActive(true);

	        arr_mhy[i].transform.localPosition = new Vector3(arr_mhy[i].transform.localPosition.x,0, -700);

	        StartCoroutine(arr_mhy[i].StartTie(i*0.2f));
	    }
	}

    /// <summary>
    /// 清除arr数组
    /// </summary>
    public void ClearArr()
    {
        arr_mhy = null;
    }
}
