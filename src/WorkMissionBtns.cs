/*
 * Shows at most one of five mission buttons, chosen by a state byte, and forwards StartBig to a
 * BigScale script.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkMissionBtns : MonoBehaviour {

	public GameObject GetRewardBtn,StartWorkBtn,InstroduceBtn,ImmiditlyBtn,StartWorkBtnGrey;

	public BigScale BigScaleScript;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Every button is hidden first, so only the state's button remains. A state above 4 leaves all
	/// buttons hidden. State 1 also frees the shared work-button flag.
	/// </summary>
	public void SetBtn(byte state)
	{
		GetRewardBtn.SetActive(false);
		StartWorkBtn.SetActive(false);
		InstroduceBtn.SetActive(false);
		ImmiditlyBtn.SetActive(false);
		StartWorkBtnGrey.SetActive (false);
		switch(state)
		{
		case 0:
			StartWorkBtn.SetActive(true);
			break;
		case 1:
			GetRewardBtn.SetActive(true);
			WorkPanel.Instance.bIsWorkBtn = false;
			break;
		case 2:
			InstroduceBtn.SetActive(true);
			break;
		case 3:
			ImmiditlyBtn.SetActive(true);
			break;
		case 4:
			StartWorkBtnGrey.SetActive(true);
			break;
		}
	}

	public void StartBig()
	{
		BigScaleScript.StartBig();
	}
}
