/*
 * A button that plays Press and Normal animations. On click it copies the jump type of the
 * selected help entry into Commons.byChangePanel, then plays the panel's JumpIn animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HelpGotoBtn : MonoBehaviour ,IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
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
		// Depends on _nowSelectFB having been set, which the id 0 button does during setup.
		Commons.Instance.byChangePanel=HelpCanvas.Instance.FeaturesScript.List_Content[HelpCanvas.Instance._nowSelectFB.ID].byJumpType;
		HelpCanvas.Instance.ChangePanel();
	}
	
	public void Click()
	{
		
	}
}
