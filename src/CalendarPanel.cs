/*
 * Calendar popup controller. It exposes itself through a static Instance that CalendarNumbers uses
 * to set the month label and play the JumpOut animation. On first use it can launch the tutorial
 * guide, and Click returns to the main UI by destroying the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarPanel : MonoBehaviour {
	private static CalendarPanel _instance;

	public CalendarNumbers CalendarNumbersScript;

	public Animation _animation;

	public Text _describeText;
	public Text _monthText;

	public Transform ReturnTrans;

	// Use this for initialization
	void Start () 
	{
		// Instance stays null until this Start runs.
		_instance=this;

		// The guide starts only while the "CalendarNew" key is absent and the girl order is 0.
		if(!PlayerPrefs.HasKey("CalendarNew"))
		{
			if(Commons.Instance.byGirlOrder>0)
			{
				return;
			}
			Commons.Instance.CreateGuide();
			Commons.Instance.GuideCanvasScript.CalenderEvent0();
		}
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

	public void Click()
	{
		GameMain.Instance.ShowUI();

		// Destroys the whole panel object, so Instance refers to a destroyed object afterwards.
		Destroy(gameObject);
	}

	public void JumpOver()
	{



	}

	public static CalendarPanel Instance
	{
		get
		{
			return _instance;
		}
	}
}
