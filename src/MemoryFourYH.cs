/*
 * Launches a staggered fly-in for every MemoryYueHui item: each is reset to z -700, counted in the
 * panel's shared counter, and started 0.2 s after the previous one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryFourYH : MonoBehaviour {
	public MemoryYueHui[] arr_yuehui;
	public Transform DownPoint;

	void Start () {
	
	}
	
	void Update ()
    {
	
	}

    public void StartTie()
    {
        for (int i = 0; i < arr_yuehui.Length; i++)
        {
            MemoryPanel.Instance.byHowManyTie++;
            arr_yuehui[i].transform.localPosition = new Vector3(arr_yuehui[i].transform.localPosition.x, 0, -700);
            StartCoroutine(arr_yuehui[i].StartTie(i * 0.2f));
        }
    }

	public void ClearArr()
	{
		arr_yuehui = null;
	}
}
