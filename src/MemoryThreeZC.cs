using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of treasured-video cards. It starts their staggered slide into place.
/// </summary>
public class MemoryThreeZC : MonoBehaviour
{

    public MemoryZhenCang[] arr_ZC;
    public Transform DownPoint;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 开始归位
    /// </summary>
    public void StartTie()
    {
        for (int i = 0; i < arr_ZC.Length; i++)
        {
            // Raise the shared counter before any card starts; otherwise a card finishing early
            // could bring it to 0 too soon.
            MemoryPanel.Instance.byHowManyTie++;
            arr_ZC[i].transform.localPosition = new Vector3(arr_ZC[i].transform.localPosition.x, 0, -700);
            // Staggered 0.2s per card: 0, 0.2, 0.4.
            StartCoroutine(arr_ZC[i].StartTie(i*0.2f));
        }
    }

    public void ClearArr()
    {
        arr_ZC = null;
    }
}
