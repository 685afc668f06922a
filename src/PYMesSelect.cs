/*
 * One reply choice: a click advances the guide at step 44, stores byOrderId in
 * FriendCircle.BySelectOrderId, copies its text into the frame's send text (which PYSendMes needs
 * to be non-empty), and closes the frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PYMesSelect : MonoBehaviour ,IPointerClickHandler{

	public byte byOrderId;
	public Text _wordText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerClick(PointerEventData eventData){
		if(Commons.Instance.byGuideStep == 44){
			Commons.Instance.GuideCanvasScript.NextStep();		
		}

		FriendCircle.Instance.BySelectOrderId = byOrderId;
		FriendCircle.Instance.PYMesFrameScript._sendMesText.text = _wordText.text;
		FriendCircle.Instance.PYMesFrameScript.Close();
	}
}
