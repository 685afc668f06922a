/*
 * Handles one option slot in the reply box. A click passes the slot's byOrderId to MesFrame, and
 * the frame closes only if that index is within the current chat's options. SetHeight scales the
 * background and text to a row count from MesFrame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectChatMes : MonoBehaviour, IPointerClickHandler {

    public byte byOrderId = 0;

    public Image _selectText;
    public Text _mesText;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    public void OnPointerClick(PointerEventData eventData)
    {

        MicroChatTwoPanel.Instance.MesFrameScript.SendMesValue(byOrderId);


        // An empty slot past the option count leaves the frame open.
        if (!MicroChatTwoPanel.Instance.MesFrameScript.IndexOut)
        {
            MicroChatTwoPanel.Instance.MesFrameScript.CloseFrame();                  
        }

        if (Commons.Instance.byGuideStep == 28)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
    }


    public void SetMesText(string content)
    {
        _mesText.text = content;
    }


    public void SetHeight(byte rank)
    {
        // Rows are 40 high and the background adds 12. For example, rank 3 gives a 120-high text
        // and a 132-high background.
        _selectText.rectTransform.sizeDelta = new Vector2(_selectText.rectTransform.sizeDelta.x, 12 + 40 * rank);
        _mesText.rectTransform.sizeDelta = new Vector2(_mesText.rectTransform.sizeDelta.x, 40 * rank);
    }
}
