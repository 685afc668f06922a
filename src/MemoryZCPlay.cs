/*
 * Button relay for a collectible tile: press and release play its Press and Normal animations, and
 * a click goes to RayClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryZCPlay : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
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
        // Skipped while isShaking is set, so the unlock Shaking animation is not replaced.
        if (MemoryPanel.Instance.isShaking)
        {
            return;
        }
            MemoryZhenCangScript._animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (MemoryPanel.Instance.isShaking)
        {
            return;
        }
        MemoryZhenCangScript._animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MemoryZhenCangScript.RayClick();
    }
}
