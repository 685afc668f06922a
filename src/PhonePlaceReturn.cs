/*
 * Back button for the phone place screens: it plays press and release animations and, on click,
 * either closes the place screen or returns from the second-level list to the first. The click
 * does nothing while the main panel reports a message being sent. Both WitchOption branches
 * restore the first list the same way. Only a nonzero option also calls GameMain.ShowUI when
 * closing.
 */
using UnityEngine;
using ProtoMain;
using ProtoDate;
using UnityEngine.EventSystems;

public class PhonePlaceReturn : MonoBehaviour,IPointerDownHandler,IPointerUpHandler{

	public Animation _animation;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnPointerDown(PointerEventData eventData){
		_animation.Play("Press");
	}

	public void OnPointerUp(PointerEventData eventData){
		_animation.Play("Normal");
	}

	public void Click(){

		// Ignores clicks while a message is in flight.
		if(PhonePlaceMainPanel.Instance.bIsSendMes) {
			return;
		}
		
		MainBtnsCtr.Instance.ITReturn = null;

		PhonePlaceMainPanel.Instance.PhoneTipPanelSct.NotShowTip();

		if(PhonePlaceMainPanel.WitchOption == 0){
			// Layer 0 means the first-level list is showing, so Back closes the whole screen.
			if(PhonePlaceMainPanel.Instance.byNowLayer == 0){
				PhonePlaceMainPanel.Instance.StartAlpha();
			}else{
				
				// Mirrors PhonePlacePanel2.SetSence: the second list shrinks to 0.1 and moves to
				// x=1500, and the first returns to the centre and plays its grow animation.
				PhonePlaceMainPanel.Instance.PPP2.transform.localScale = new Vector3(0.1f,0.1f,1);
				PhonePlaceMainPanel.Instance.PPP2.transform.localPosition = new Vector3(1500,400,0);
				
				PhonePlaceMainPanel.Instance.PPP1.transform.localPosition = new Vector3(0,400,0);

				PhonePlaceMainPanel.Instance.PPP1.ScaleBig();
				
				PhonePlaceMainPanel.Instance.byNowLayer = 0;
			}
		}else{
			if(PhonePlaceMainPanel.Instance.byNowLayer == 0){
				PhonePlaceMainPanel.Instance.StartAlpha();
				GameMain.Instance.ShowUI();
			}else{
				
				PhonePlaceMainPanel.Instance.PPP2.transform.localScale = new Vector3(0.1f,0.1f,1);
				PhonePlaceMainPanel.Instance.PPP2.transform.localPosition = new Vector3(1500,400,0);
				
				PhonePlaceMainPanel.Instance.PPP1.transform.localPosition = new Vector3(0,400,0);
				
				PhonePlaceMainPanel.Instance.PPP1.ScaleBig();
				
				PhonePlaceMainPanel.Instance.byNowLayer = 0;
			}
		}
	}
}
