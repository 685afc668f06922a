using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The back button. The press and release animations only cover visual feedback; Click plays JumpIn
/// to leave.
/// </summary>
public class CalendarReturn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public Animation _animation;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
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


	public void Click()
	{
		CalendarPanel.Instance.JumpIn();
	}
}
