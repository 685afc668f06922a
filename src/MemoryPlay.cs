/*
 * Forwards pointer input on a memory card to its MemoryHuiYi; press and release animations are
 * skipped while the panel's isShaking flag is set, but clicks always reach RayClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryPlay : MonoBehaviour,IPointerDownHandler, IPointerUpHandler, IPointerClickHandler 
{
    public MemoryHuiYi MemoryHuiYiScript;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        // isShaking is cleared by MemoryMZSelect.Alaping when the unlock fade ends.
        if (MemoryPanel.Instance.isShaking)
        {
            return;
        }

        MemoryHuiYiScript._animation.Play("Press");    
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (MemoryPanel.Instance.isShaking)
        {
            return;
        }

        MemoryHuiYiScript._animation.Play("Normal"); 
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MemoryHuiYiScript.RayClick();
    }
}
