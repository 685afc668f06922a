/*
 * Tapping passes the index that MemoryXieZhens holds in iWitchXZ to Commons.FBShare. Pressing and
 * releasing play the Press and Normal clips on the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FBShareBtn : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;

	void Start () {
	
	}

	void Update () {
	    
	}

    public void Click()
    {
       
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Commons.Instance.FBShare(MemoryPanel.Instance.MemoryXieZhensScript.iWitchXZ);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
}
