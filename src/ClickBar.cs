/*
 * Handles a click on the chat bar: it opens the reply-choice box only when a chat is available,
 * nothing is pending and content remains. ChatNewWx runs first so that an empty history resets the
 * chat index before ContentOver tests it for -1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBar : MonoBehaviour,IPointerClickHandler
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPointerClick(PointerEventData eventData)
    {

        MicroChatTwoPanel.Instance.MesFrameScript.ChatNewWx();
        if (TimeCount.Instance.bIsMicroChatSend || MicroChatTwoPanel.Instance.MesFrameScript.ContentOver())
        {
            return;
        }

        // A zero ChatCount means the last WantSayContent found no chats, so the option box has
        // nothing to open.
        if (MicroChatTwoPanel.Instance.MesFrameScript.ChatCount == 0)
        { 
            return;
        }
        // Order matters: the option texts are filled before OpenFrame sizes the slots and plays
        // the opening animation.
        MicroChatTwoPanel.Instance.MesFrameScript.ChatContent();
        MicroChatTwoPanel.Instance.MesFrameScript.OpenFrame();
        MicroChatTwoPanel.Instance.MesFrameScript.NotShowTip();
        MainAudioSources.Instance.PlayEffectSound(eButtons.wordboard);
    }
}
