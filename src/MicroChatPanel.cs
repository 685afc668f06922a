/*
 * Controls the first chat-list screen. A singleton is set in Start, and the opening animation
 * plays after a 0.2 second delay. The other methods play the named open, close and slide clips on
 * one Animation component.
 */
using UnityEngine;
using System.Collections;

public class MicroChatPanel : MonoBehaviour {

    public Friends FriendsScript;
    public Animation ChatOneAni;
    public Texture womanSprite;
    public static byte byWitchWomen = 0;

    [HideInInspector]
    public byte byWhatState;                      //1 进游戏  2点击按鈕

    [HideInInspector]
    public GameObject ChatTwo;

    private static MicroChatPanel _instance;
    public static MicroChatPanel Instance
    {
        get { return _instance; }
    }

	// Use this for initialization
	void Start ()
    {
        // Instance stays null until this Start runs, so code that reads it earlier gets null.
        _instance = this;
        StartCoroutine(Open());
        
	}
	
	// Update is called once per frame
	void Update ()
    {

	}


    IEnumerator Open()
    {
        // The 0.2 second wait delays the opening clip rather than playing it on the first frame.
        yield return new WaitForSeconds(0.2f);
        OpenChatOne();
    }


    public void ClearChatTwo()
    {
        // Destroys whatever object ChatTwo currently references; the field itself is left pointing
        // at the destroyed object.
        Destroy(ChatTwo);  
    }

    public void OpenChatOne()
    {
        ChatOneAni.Play("MicroOneOpen");
    }

    public void CloseChatOne()
    {
        ChatOneAni.Play("MicroOneClose");
    }

    //点还回退后滑动
    public void LeftToRight()
    {
        ChatOneAni.Play("MicroOneRight");     
    }

    //点击进入页面滑动
    public void RightToLeft()
    {
        ChatOneAni.Play("MicroOneLeft");
    }
}
