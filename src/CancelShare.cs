/*
 * Closes the share panel when tapped by starting the ShareTypeCt shrink animation, which is
 * reached through MemoryPanel. Pressing and releasing play the button's Press and Normal clips.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CancelShare : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public GameObject FahterObj;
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
        MemoryPanel.Instance.MemoryXieZhensScript.ShareTypeCtScript.StartClose();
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
