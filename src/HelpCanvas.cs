/*
 * The help panel, reached through the static Instance set in Start. It shows the title and content
 * of the selected Features entry and plays JumpOut or JumpIn animations. It can also fade in
 * through its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpCanvas : MonoBehaviour 
{
	public Text TitleTxt;
	public Text ContentTxt;
	[HideInInspector]
	public FeaturesBtn _nowSelectFB;
	public Features FeaturesScript;
	public Animation _animation;
	public CanvasGroup _canvasGroup;

	private float f_alphaTimer;
	private static HelpCanvas _instance;
	// Use this for initialization
	void Start () 
	{
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void JumpOut()
	{
		_animation.Play("JumpOut");
	}

	public void JumpIn()
	{
		_animation.Play("JumpIn");
	}

	public void SetContent(byte id)
	{
		// id must be a valid index into List_Content, meaning the entry behind that button.
		TitleTxt.text = FeaturesScript.List_Content[id].str_title;
		ContentTxt.text = FeaturesScript.List_Content[id].str_content;
	}

	public void StartShow()
	{
		InvokeRepeating("Showing", 0f, 0.02f);
	}

	private void Showing()
	{
		// Alpha goes from 0 to 1 over 50 ticks, about 1 s, before the repeat stops and
		// PhonePanel's bIsCreateHelp is cleared.
		f_alphaTimer+=0.02f;
		_canvasGroup.alpha = Mathf.Lerp(0, 1, f_alphaTimer);
		if(f_alphaTimer>=1)
		{
			CancelInvoke("Showing");
			PhonePanel.Instance.bIsCreateHelp = false;
		}
	}

	#region 静态
	public static HelpCanvas Instance
	{
		get
		{
			return _instance;
		}
	}
	#endregion

	public void ChangePanel() 
	{
		HelpCanvas.Instance.JumpIn();
	}


}
