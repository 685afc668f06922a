/*
 * A help tab button that shows its name and plays Press or Normal animations on pointer down and
 * up. On click it takes the selection from whichever button HelpCanvas records in _nowSelectFB.
 * The button with id 0 selects itself during setup, so that field is filled before any click reads
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FeaturesBtn : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
{
	public GameObject selectImgObj;
	public GameObject disSelectImgObj;
	public Text btnNameTxt;
	public Outline btnNameOutLine;

	public Animation _animation;

	private byte by_id;
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void SetBtnName(byte id, string name)
	{
		by_id = id;
		btnNameTxt.text = name;
		// Only the first entry is pre-selected and its content shown, which gives HelpCanvas a
		// current button from the start.
		if(id == 0)
		{
			SelectBtn();
			HelpCanvas.Instance.SetContent(id);
		}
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
		// Clicking the already selected tab returns early, so its content is not reloaded.
		if(HelpCanvas.Instance._nowSelectFB.by_id == by_id)
		{
			return;
		}
		// Order matters: the old button is read from _nowSelectFB and deselected before SelectBtn
		// overwrites that field with this button.
		HelpCanvas.Instance.SetContent(by_id);
		HelpCanvas.Instance._nowSelectFB.DisSelectBtn();
		SelectBtn();
	}

	public void Click()
	{

	}	
	public void SelectBtn()
	{
		// This field is the one shared selection record; every other button compares against it
		// and deselects it.
		HelpCanvas.Instance._nowSelectFB = this;
		selectImgObj.SetActive(true);
		disSelectImgObj.SetActive(false);
		btnNameTxt.color = new Color(1,1,1);
		btnNameOutLine.effectColor = new Color(0.3409f,0.0901f,0.7803f);
	}

	public void DisSelectBtn()
	{
		selectImgObj.SetActive(false);
		disSelectImgObj.SetActive(true);
		btnNameTxt.color = new Color(0.349f,0.0901f,0.7764f);
		btnNameOutLine.effectColor = new Color(1,1,1);
	}

	public byte ID
	{
		get
		{
			return by_id;
		}
	}
}
