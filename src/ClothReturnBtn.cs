/*
 * Return button that only gives press feedback, playing "Press" on pointer down and "Normal" on
 * pointer up. Its click handlers are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClothReturnBtn : MonoBehaviour, IPointerClickHandler,IPointerDownHandler,IPointerUpHandler {

	public Animation _animation;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{

	}

	public void OnPointerUp(PointerEventData eventData)
	{
		_animation.Play("Normal");
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		_animation.Play("Press");
	}

	public void Click()
	{

    }
}
