/*
 * Tracks the send button's state and label: state 1 shows the send label, and any other state
 * shows the instant-reply label and the boot-night object. At start it picks state 2 when
 * TimeCount is awaiting a reply; MesSending then sets the label through ChangeState(2).
 */
using UnityEngine;
using UnityEngine.UI;

public class SendRecivBtn : MonoBehaviour {

    private byte by_WitchState;
    public Text btnText;

	// Use this for initialization
	void Start ()
    {
        if (TimeCount.Instance.IsWaitRecive)
        {
            by_WitchState = 2;
            // MesSending starts the waiting dots and calls ChangeState(2), which also applies the
            // label and object changes.
            MicroChatTwoPanel.Instance.MesFrameScript.MesSending();

        }
        else
        {
            by_WitchState = 1;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}


    public void ChangeState(byte State)
    {
        // The state is stored first, so GetState reflects it even for values other than 1 or 2,
        // which take the else branch.
        by_WitchState = State;
        if (by_WitchState == 1)
        {
            btnText.text = "发送";
            if (MicroChatTwoPanel.Instance.bootNightObj != null)
            {
                MicroChatTwoPanel.Instance.bootNightObj.SetActive(false);
            }
        }
        else
        {
            btnText.text = "立即回复";
            // Like state 1, this branch checks bootNightObj for null.
            if (MicroChatTwoPanel.Instance.bootNightObj != null)
            {
                MicroChatTwoPanel.Instance.bootNightObj.SetActive(true);
            }
        }

    }

    public byte GetState
    {
        get { return by_WitchState; }
    }


}
