/*
 * Controls the second chat screen, which holds the message frame and the send button. In Start it
 * registers itself as a singleton and as MainBtnsCtr's return handler. JustOpen loads the girl's
 * head texture, waits for the load, then starts the history and chat-content coroutines on
 * WXDragPanel and plays the jump-out clip. SetButtonGrey and SetButtonNormal switch between two
 * exclusive sets of objects, and the alpha methods fade the message group through InvokeRepeating.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MicroChatTwoPanel : MonoBehaviour, InterFReturn
{

    public MesFrame MesFrameScript;
    public SendRecivBtn SendRecivBtnScript;
    public Canvas _canvas;
    public Animation _animation;
    public Transform TopAnchorPointTrans;
    public Transform DownAnchorPointTrans;
    public GameObject normalBtnObj;
    public GameObject greyBtnObj;
    public GameObject normalBarObj;
    public GameObject greyBarObj;
    public GameObject downBarObj;
    public GameObject downBarGreyObj;
    public CanvasGroup MesCanvasGroup;
    public GameObject increaseParticl;
    public GameObject reduceParticl;
    [HideInInspector]
    public GameObject ICParitcl;
    [HideInInspector]
    public GameObject RCParticl;
    public ScoreShow increaseScore;
    public ScoreShow reduceScore;
    public GameObject bootNightObj;
    [HideInInspector]
    public bool bIsWXInit = false;
    public Transform ReturnTrans;
    public NormalBtn _normalBtn;

    float f_matimer;

    public static MicroChatTwoPanel _instance;
    public static MicroChatTwoPanel Instance
    {
        get { return _instance; }
    }

	// Use this for initialization
	void Start ()
    {
        _instance = this;
        // Registering as ITReturn routes MainBtnsCtr's return action to Return below, which clicks
        // the normal button.
        MainBtnsCtr.Instance.ITReturn = this;
	}
	
	// Update is called once per frame
	void Update ()
    {

	}

    IEnumerator WaitOpen()
    {
        yield return new WaitForSeconds(0.2f);
        Open();
    }

    public void ClearMes()
    {
        MesCanvasGroup.alpha = 0;

        Instance.MesFrameScript.ClearText();
        WXDragPanel.Instance.Clear();
    }
    
    public void Open()
    {
        _animation.Play("JumpOut");
    }

    public void Close()
    {
        _animation.Play("JumpIn");
    }

    /// <summary>
    /// Each grey object is turned on and its normal counterpart off, so exactly one of the two sets
    /// is visible.
    /// </summary>
    public void SetButtonGrey()
    {
        normalBarObj.SetActive(false);
        normalBtnObj.SetActive(false);
        downBarObj.SetActive(false);
        greyBarObj.SetActive(true);
        greyBtnObj.SetActive(true);
        downBarGreyObj.SetActive(true);
    }

    public void SetButtonNormal()
    {
        normalBarObj.SetActive(true);
        normalBtnObj.SetActive(true);
        downBarObj.SetActive(true);
        greyBarObj.SetActive(false);
        greyBtnObj.SetActive(false);
        downBarGreyObj.SetActive(false);
    }

    public void JustOpen()
    {
        StartCoroutine(EJustOpen());
    }

    IEnumerator EJustOpen()
    {
        // The asset name combines the girl's id and the current girl's Head value.
        string path = string.Format("girl{0}_zp_{1}", GameMain.m_GirlBinaryData.GirlId, GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Head);
        bool isload = false;
        UIResourceLoadMgr.LoadAsset_Texture(path, new OptionalSingleParams(
            (o) =>
            {
                isload = true;
                WXDragPanel.Instance.SetWomanHeadSprite(o as Object);
            }), null);
        // Polls once per frame until the load callback sets isload, so the head sprite is set
        // before the history is built.
        while (!isload)
        {
            yield return null;
        }

        StartCoroutine(WXDragPanel.Instance.InitHistroyMes());

        // Chat content is loaded only when no reply is pending; while waiting, MesFrame keeps its
        // earlier data.
        if (!TimeCount.Instance.IsWaitRecive)
        {
            StartCoroutine(WXDragPanel.Instance.WantSayContent());
        }
        Instance.Open();       
    }


    public void MesAlphaShow()
    {
        f_matimer = 0;
        // Runs every 0.02 seconds and adds 0.05 each time, so the fade takes about 20 calls, or
        // roughly 0.4 seconds.
        InvokeRepeating("MesAlphaShowing", 0, 0.02f);
    }

    void MesAlphaShowing()
    {
        f_matimer += 0.05f;

        MesCanvasGroup.alpha = Mathf.Lerp(0, 1, f_matimer);

        if (f_matimer >= 1)
        {
            CancelInvoke("MesAlphaShowing");
        }    
    }

    public void MesAlphaHide()
    {
        f_matimer = 0;
        InvokeRepeating("MesAlphaHiding", 0, 0.02f);
    }

    /// <summary>
    /// Shares f_matimer with the fade-in, so starting one fade while the other runs resets the
    /// shared timer.
    /// </summary>
    void MesAlphaHiding()
    {
        f_matimer += 0.05f;

        MesCanvasGroup.alpha = Mathf.Lerp(1, 0, f_matimer);

        if (f_matimer >= 1)
        {
            CancelInvoke("MesAlphaHiding");
            // The close clip plays only once the group is fully transparent.
            Close();
        }
    }

    public void Return()
    {
        _normalBtn.Click();
    }
}
