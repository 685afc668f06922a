/*
 * Opens the share panel on tap: it sets MemoryXieZhens.bIsInShare, activates the ShareTypeCt
 * object and starts its grow animation. CancelShare and ShareTypeCt.Close later reverse both.
 * Pressing and releasing play the Press and Normal clips.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class XZShareBtn : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;

	void Start () {
	
	}

	void Update () {
	    
	}

    public void Click()
    {
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MemoryPanel.Instance.MemoryXieZhensScript.bIsInShare = true;
        MemoryPanel.Instance.MemoryXieZhensScript.ShareTypeCtScript.gameObject.SetActive(true);

        MemoryPanel.Instance.MemoryXieZhensScript.ShareTypeCtScript.StartBig();
    }
}
