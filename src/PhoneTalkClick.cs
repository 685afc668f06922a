using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes a pointer click to OnClick, which does nothing here.
/// </summary>
public class PhoneTalkClick : MonoBehaviour , IPointerClickHandler{
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnPointerClick(PointerEventData eventData){
		OnClick();
	}

	public void OnClick(){
	}
}
