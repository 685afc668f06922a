/*
 * Close button for the reward popup: pointer down and up play the Normal and Press animations, and
 * a click destroys FatherObj at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GetItemEffectCBTN : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler{

	public Animation _animation;
	public GameObject FatherObj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerDown(PointerEventData eventData){
   		_animation.Play("Normal");
   	}
   	
	public void OnPointerUp(PointerEventData eventData){
   		_animation.Play("Press");
   	}

   	public void OnPointerClick(PointerEventData eventData){
		Destroy(FatherObj);
   	}

	public void Click(){
	}
}
