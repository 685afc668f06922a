/*
 * Plays a bubble's voice clip when it is clicked by starting WXMes.GetVoice; press and release do
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WXPlaySound : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler
{

    public WXMes WXMesScript;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick()
    {
    
    }


    #region 响应UGUI事件

    public void OnPointerDown(PointerEventData eventData)
    {
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The coroutine runs on this component, not on WXMesScript.
        StartCoroutine(WXMesScript.GetVoice());
    }



    #endregion
}
