/*
 * A return button: press and release play animations, and a click plays the help panel's JumpIn
 * animation without writing Commons.byChangePanel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class HelpReturnBtn : MonoBehaviour ,IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
{
	public Animation _animation;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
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
	
	public void OnPointerClick(PointerEventData eventData)
	{
		HelpCanvas.Instance.JumpIn();
	}
	
	public void Click()
	{

	}
}
