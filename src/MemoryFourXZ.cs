/*
 * Drives the staggered start of a group of MemoryXieZhen items, counting each one in the panel's
 * byHowManyTie and running its StartTie coroutine on this component.
 */
using UnityEngine;

public class MemoryFourXZ : MonoBehaviour {

	#region 本地――非静态――变量

	#endregion

	#region 共有――非静态――变量
    public MemoryXieZhen[] arr_XieZhen;
    public Transform DownPoint;
	#endregion

	#region 本地――非静态――方法

	#endregion

	#region 共有――非静态――方法
	void Start()
    {
	
	}

	void Update()
    {

	}

    public void StartTie()
    {
        for (int i = 0; i < arr_XieZhen.Length; i++)
        {
            MemoryPanel.Instance.byHowManyTie++;
            arr_XieZhen[i].transform.localPosition = new Vector3(arr_XieZhen[i].transform.localPosition.x, 0, -700);

            // Delays are i * 0.2 s, so four items start at 0, 0.2, 0.4 and 0.6 s.
            StartCoroutine(arr_XieZhen[i].StartTie(i * 0.2f));
        }
    }

    public void ClearArr()
    {
        arr_XieZhen = null;
    }
	#endregion

}
