/*
 * Switches the study button between four visual states. It hides all four objects and then shows
 * the one for the given state, and it forwards StartBig to a BigScale component.
 */
using UnityEngine;

public class StudyBtns : MonoBehaviour 
{
    public GameObject StudyBtnObj;
    public GameObject StudyImmiObj;
    public GameObject StudyDownObj;
    public GameObject StudySBtnGreyObj;

    public BigScale BigScaleScript;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Hiding all four first leaves exactly one visible for states 0 to 3; any other state leaves
    /// none visible.
    /// </summary>
    public void SetBtn(byte state)
    {
        StudyBtnObj.SetActive(false);
        StudyImmiObj.SetActive(false);
        StudyDownObj.SetActive(false);
        StudySBtnGreyObj.SetActive(false);
        switch (state)
        {
            case 0:
                StudyBtnObj.SetActive(true);
                break;
            case 1:
                StudyImmiObj.SetActive(true);
                break;
            case 2:
                StudyDownObj.SetActive(true);
                // State 2 also clears StudyPanel's click lock, so the study buttons accept input
                // again.
                StudyPanel.Instance.bClickStudyBtn = false;
                break;
            case 3:
                StudySBtnGreyObj.SetActive(true);
                break;
        }
    }


    public void StartBig()
    {
        BigScaleScript.StartBig();
    }
}
