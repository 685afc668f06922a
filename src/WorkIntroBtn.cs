/*
 * A work mission button that plays a press or release animation and, when clicked, either reopens
 * a mission already in the role's Work_List or checks gold and up to two ability requirements. It
 * then asks the player to confirm and sends an open-work request to the server. The shared
 * WorkPanel.Instance.bIsWorkBtn flag blocks repeat clicks. Each rejection path and Cancel clear
 * it, and a five-second Invoke clears it if nothing else does.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorkIntroBtn : MonoBehaviour , IPointerDownHandler, IPointerUpHandler , IPointerClickHandler
{

	public WorkMission WorkMissionScript;

	public Animation _animation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Click()
	{

	}

	public void OnPointerDown (PointerEventData eventData)
	{
		_animation.Play ("Press");
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		_animation.Play("Normal");
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		RayClick();
	}

	public void ZJFNoEnough()
	{
		WorkPanel.Instance.bIsWorkBtn = false;
		Commons.Instance.NoGoldTipGuild ();
	}

	public void ZJFEnough()
	{
		// The request carries only the mission ID, in num.
		ProtoWork.CTS_OpenWork _Send = new ProtoWork.CTS_OpenWork();
		_Send.num = WorkMissionScript.ID;
		ManagerScript.Instance.m_ClientNetwork.Send(_Send, (byte)Network_Cmd.Work, (byte)Network_Work.CTS_OpenWork, false);
	}

	/// <summary>
	/// Type 1 to 4 picks which role stat is compared with value. A shortfall shows a message whose
	/// confirm runs ZJFNoEnough and returns false. Any other type, such as 0 or 5, returns true.
	/// </summary>
	private bool CompareBility(byte type, int value)
	{
		switch(type)
		{
		case 1:
			if(GameMain.m_RoleData.BinaryData.wh_value < value)
			{
				SystemMessage.Instance.Set_SureButtonName("确定");
				SystemMessage.Instance.SetMessage("打工", "文化需要" + value + "以上", "文化不够", ZJFNoEnough, null, false);
				return false;
			}
			break;
		case 2:
			if(GameMain.m_RoleData.BinaryData.ys_value < value)
			{
				SystemMessage.Instance.Set_SureButtonName("确定");
				SystemMessage.Instance.SetMessage("打工", "艺术需要" + value + "以上", "艺术不够", ZJFNoEnough, null, false);
				return false;
			}
			break;
		case 3:
			if(GameMain.m_RoleData.BinaryData.tn_value < value)
			{
				SystemMessage.Instance.Set_SureButtonName("确定");
				SystemMessage.Instance.SetMessage("打工", "体能需要" + value + "以上", "体能不够", ZJFNoEnough, null, false);
				return false;
			}
			break;
		case 4:
			if(GameMain.m_RoleData.BinaryData.rz_value < value)
			{
				SystemMessage.Instance.Set_SureButtonName("确定");
				SystemMessage.Instance.SetMessage("打工", "容姿需要" + value + "以上", "容姿不够", ZJFNoEnough, null, false);
				return false;
			}
			break;
		}

		return true;
	}

	public void RayClick()
	{
		// Clicks are ignored until the guide step reaches 71, and the flag is left untouched.
		if(Commons.Instance.byGuideStep < 71)
			return;

		if(WorkPanel.Instance.bIsWorkBtn)
		{
			return;
		}

		// Set before the checks so that a second click while a dialog is open returns early.
		WorkPanel.Instance.bIsWorkBtn = true;
		for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++) 
		{
			// An already accepted mission opens directly, with no fee or ability check.
			if (GameMain.m_RoleData.BinaryData.Work_List[i].worknum == WorkMissionScript.ID) {

				WorkPanel.Instance.bIsWorkBtn = false;

				WorkMissionScript.OpenWork ();
				WorkMissionScript.WorkState ();
				return;
			}
		}

		// Scheduled only after the already-open case. It frees the button after five seconds even
		// if no reply arrives.
		Invoke("RestWorkBtn",5);
		
		if (GameMain.m_RoleData.Gold < WorkMissionScript.ZhongJieFei) 
		{
			WorkPanel.Instance.bIsWorkBtn = false;

			// When NoGoldTipGuild returns true, its guidance replaces the fee dialog.
			if(Commons.Instance.NoGoldTipGuild())
				return;
			
			SystemMessage.Instance.Set_SureButtonName("确定");
			SystemMessage.Instance.SetMessage("中介费", "需要缴纳" + WorkMissionScript.ZhongJieFei + "金币的中介费",
				"金币不足", ZJFNoEnough, Cancel, false); 
			return;
		}
		// A type of 0 means the mission has no requirement in that slot.
		if(WorkMissionScript.Type1 > 0)
		{
			if(!CompareBility(WorkMissionScript.Type1,WorkMissionScript.Value1))
			{
				WorkPanel.Instance.bIsWorkBtn = false;
				return;
			}
		}
		if(WorkMissionScript.Type2 > 0)
		{
			if(!CompareBility(WorkMissionScript.Type2,WorkMissionScript.Value2))
			{
				WorkPanel.Instance.bIsWorkBtn = false;
				return;
			}
		}


		SystemMessage.Instance.Set_SureButtonName("确定");
		SystemMessage.Instance.Set_CancleButtonName("取消");
		// Only this dialog confirms with ZJFEnough, which sends the request. The flag stays set
		// until RestWorkBtn or SetBtn(1) clears it.
		SystemMessage.Instance.SetMessage("中介费", "需要缴纳" + WorkMissionScript.ZhongJieFei + "金币的中介费",
		                                  string.Empty , ZJFEnough, Cancel, true);
	}

	public void Cancel()
	{
		WorkPanel.Instance.bIsWorkBtn = false;
	}

	private void RestWorkBtn()
	{
		WorkPanel.Instance.bIsWorkBtn = false;
	}
}
