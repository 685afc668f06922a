using UnityEngine;
using UnityEngine.EventSystems;

public class GuideNext : MonoBehaviour ,IPointerClickHandler
{
	public GuideCanvas GuideCanvasScript;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Any click here advances the guide, whatever step it is on.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		GuideCanvasScript.NextStep();
	}
}
