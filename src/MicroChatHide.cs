using UnityEngine;

/// <summary>
/// Sets the chat panel's state flag and hides the first chat panel; the state values are those
/// listed on byWhatState.
/// </summary>
public class MicroChatHide : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    public void ChangeState()
    {
        // Marks the panel as opened by a button press rather than on entering the game.
        MicroChatPanel.Instance.byWhatState = 1;      
    }

    public void HideMicroChat()
    {
        // The main UI is shown again before the chat panel is deactivated, so the screen is never
        // left without either.
        GameMain.Instance.ShowUI();
        MicroChatPanel.Instance.gameObject.SetActive(false);
    }
}
