using UnityEngine;

public class HelpReturnEvent : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	#region 动画回调
	/// <summary>
	/// Animation callback. Jump type 0 returns to the main UI and any other value switches panel;
	/// either way the help canvas is destroyed.
	/// </summary>
	public void Click()
	{
		if(Commons.Instance.byChangePanel == 0)
		{
			GameMain.Instance.ShowUI();
			Destroy(HelpCanvas.Instance.gameObject);
		}
		else
		{
			MainBtnsCtr.Instance.ChangePanel();
			Destroy(HelpCanvas.Instance.gameObject);
		}
	}
	
	public void JumpOver()
	{

	}
	#endregion
}
