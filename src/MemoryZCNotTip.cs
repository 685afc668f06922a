/*
 * Forwards a click on its object to MemoryZhenCang.RayClick; press and release arrive but change
 * nothing, unlike in MemoryZCPlay.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryZCNotTip : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public MemoryZhenCang MemoryZhenCangScript;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MemoryZhenCangScript.RayClick();
    }
}
