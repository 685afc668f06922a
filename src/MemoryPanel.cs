/*
 * Holds the state of the memory screen, which other scripts reach through Instance once its Start
 * has run. It carries the flags that gate input (bIsLock, bIsTieOver, bIsLoading, isShaking,
 * bUnLockSend) and the current layer, keeps the five list scripts, and applies bulk operations to
 * them: clearing init marks, destroying spawned items and resetting scroll positions. While
 * enabled, its Canvas is hidden on StartMove and shown on StopMove. It registers with MainBtnsCtr
 * as ITReturn, and its Return forwards to the return button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Utility;
using System;

public class MemoryPanel : MonoBehaviour,InterFReturn
{
    #region 本地――静态――变量

    /// <summary>
    /// Assigned in Start rather than Awake, so Instance is null for any script that reads it before
    /// this component's Start.
    /// </summary>
    private static MemoryPanel _instance;

    #endregion

    #region 本地――非静态――变量
    public Animation _sAnimation;
    public Animation _oAnimation;
    public RawImage _girlHeadImg;
    public MemoryMain MemoryMainScript;
    public Animation _animation;
    public GameObject _playParticl;
    public GameObject _lockOpenParticl;
    public GameObject OptionsObj;//选项物体
    #endregion

    #region 共有――非静态――变量
    [HideInInspector]
    public bool bVedioOver;//视频播放完成
    [HideInInspector]
    public byte byNowGirlOrder;
    public System.Random rand;
    [HideInInspector]
    public byte byWitchLayer;//谢贴集界面
    [HideInInspector]
    public bool bUnLockSend;//解锁已发送
    public MemoryHuiYis MemorHuiYisScript;
    public MemoryZhenCangS MemoryZhenCangsScript;
    public MemoryYueHuis MemoryYueHuisScript;
    public MemoryZiPais MemoryZiPaisScript;
    public MemoryXieZhens MemoryXieZhensScript;
    public Transform FinalPointTrans;//最终位置点
    public Transform TopAnchorPointTrans;//上面的锚点位置
    public Transform DownAnchorPointTrans;//下面的锚点位置
    public GameObject GirlSelectBackObj;//返回女孩选择界面
    public MemoryTipPanel MemoryTipPanleSct;//提示板
    /// <summary>
    /// Increased once per item by MemoryFourXZ.StartTie; as a byte it wraps back to 0 after 255.
    /// </summary>
    public byte byHowManyTie;//有多少个谢贴
    /// <summary>
    /// Set true in Start; while it is false, MemoryReturn.Click and MemorySingleBtn.ClickThis
    /// return without acting.
    /// </summary>
    public bool bIsTieOver;//集中完启动的Tips
    public Text UnLockText;//已解锁数目
    public Text LockText;//总共数目

    /// <summary>
    /// While true, the return button and the tab buttons ignore clicks; TheDisLocked clears it
    /// after a 0.4 s wait.
    /// </summary>
    public bool bIsLock;
    [HideInInspector]
    public StartTieInterface StartTie;
    [HideInInspector] public bool bIsLoading;
    public bool isShaking;

    public MemoryReturn _memoryRerturn;
    #endregion

    #region 公有―――静态――变量

    public static MemoryPanel Instance
    {
        get { return MemoryPanel._instance; }
    }
    #endregion

    [HideInInspector]
    public ushort ush_huiyiCount;
    private Canvas m_Canvas;
    #region 本地――非静态――方法

    #endregion

    #region 共有――非静态――方法
    /// <summary>
    /// The download-failure listener is added here and removed in OnDestroy, so unlike the move
    /// listeners it stays registered while the panel is disabled.
    /// </summary>
    void Awake()
    {
        m_Canvas = transform.GetComponent<Canvas>();
        EventManager.Instance.AddEventListener(EventID.DownloadFaile, OnDownloadFaile);
    }

    /// <summary>
    /// Releases the lock through the delayed coroutine and marks the video as not finished.
    /// </summary>
    void OnDownloadFaile(object[] obj)
    {
        if (this.gameObject != null)
        {
            TheDisLocked();
        }
        bVedioOver = false;
    }
    void OnDestroy()
    {
        EventManager.Instance.RemoveEventListener(EventID.DownloadFaile, OnDownloadFaile);
    }
    void Start()
    {
        MemoryPanel._instance = this;
        bIsTieOver = true;

        rand = new System.Random((int)System.DateTime.Now.Ticks);
        MainBtnsCtr.Instance.ITReturn = this;
    }

    /// <summary>
    /// The move listeners exist only while the panel is enabled and are removed in OnDisable, so
    /// hiding the panel also stops the Canvas toggling.
    /// </summary>
    void OnEnable()
    {
        EventManager.Instance.AddEventListener(EventID.StartMove, StartMove);
        EventManager.Instance.AddEventListener(EventID.StopMove, StopMove);
    }

    private void StartMove(params object[] obj)
    {
        if (m_Canvas && m_Canvas.enabled)
        {
            m_Canvas.enabled = false;
        }
    }

    private void StopMove(params object[] obj)
    {
        if (m_Canvas && !m_Canvas.enabled)
        {
            m_Canvas.enabled = true;
        }
    }

    void OnDisable()
    {
        EventManager.Instance.RemoveEventListener(EventID.StartMove, StartMove);
        EventManager.Instance.RemoveEventListener(EventID.StopMove, StopMove);
    }

    void Update()
    {

    }


    public void JumpOut()
    {
        _animation.Play("JumpOut");
    }

    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }

    /// <summary>
    /// Clears isInit on all five list scripts, so MemorySingleBtn runs InitYH, InitZP, InitXZ or
    /// InitZC again the next time tab 1 to 4 is chosen; tab 0 does not check the flag.
    /// </summary>
    public void RestInitMark()
    {
        MemorHuiYisScript.isInit = false;
        MemoryZhenCangsScript.isInit = false;
        MemoryYueHuisScript.isInit = false;
        MemoryZiPaisScript.isInit = false;
        MemoryXieZhensScript.isInit = false;
    }

    public void SetUnLock(string theULNum, string theLNum)
    {
        UnLockText.text = theULNum;
        LockText.text = theLNum;
    }

    /// <summary>
    /// Loads texture memery_girl_{order + 1} into _girlHeadImg, so order 0 asks for memery_girl_1;
    /// the coroutine yields one frame at a time until the load callback sets isload.
    /// </summary>
    public IEnumerator SetGirlHead(byte order)
    {
       string path = string.Format("memery_girl_{0}", order + 1);
       bool isload = false;
       UIResourceLoadMgr.LoadAsset_Texture(path, new OptionalSingleParams((o) => { isload = true; }), _girlHeadImg);

       while (!isload)
       {
         yield return null;
       }
    }

    /// <summary>
    /// Drops each arr_HuiYi reference in MemoryMainScript, then destroys every spawned item of the
    /// five lists and empties the lists. Destroy is deferred to the end of the frame, so each list
    /// can be walked by index before Clear.
    /// </summary>
    public void ClearObjs()
    {
        for (int i = 0; i < MemoryMainScript.arr_MMZS.Length; i++)
        {
            MemoryMainScript.arr_MMZS[i].arr_HuiYi = null;
        }

        for (int i = 0; i < MemorHuiYisScript.List_MemoryMems.Count; i++)
        {
            Destroy(MemorHuiYisScript.List_MemoryMems[i].gameObject);
        }
        MemorHuiYisScript.List_MemoryMems.Clear();

        for (int i = 0; i < MemoryZhenCangsScript.List_MemoryZCS.Count; i++)
        {
            Destroy(MemoryZhenCangsScript.List_MemoryZCS[i].gameObject);
        }
        MemoryZhenCangsScript.List_MemoryZCS.Clear();

        for (int i = 0; i < MemoryYueHuisScript.List_YueHui.Count; i++)
        {
            Destroy(MemoryYueHuisScript.List_YueHui[i].gameObject);
        }
        MemoryYueHuisScript.List_YueHui.Clear();

        for (int i = 0; i < MemoryZiPaisScript.List_MemoryZiPai.Count; i++)
        {
            Destroy(MemoryZiPaisScript.List_MemoryZiPai[i].gameObject);
        }
        MemoryZiPaisScript.List_MemoryZiPai.Clear();

        for (int i = 0; i < MemoryXieZhensScript.List_XieZhen.Count; i++)
        {
            Destroy(MemoryXieZhensScript.List_XieZhen[i].gameObject);
        }
        MemoryXieZhensScript.List_XieZhen.Clear();
    }

    /// <summary>
    /// Puts each list's Content back at the origin first, then lets its drag controller reset its
    /// own position.
    /// </summary>
    public void ContentsBack()
    {
        MemorHuiYisScript.Content.localPosition = Vector3.zero;
        MemoryZhenCangsScript.Content.localPosition = Vector3.zero;
        MemoryYueHuisScript.Content.localPosition = Vector3.zero;
        MemoryZiPaisScript.Content.localPosition = Vector3.zero;
        MemoryXieZhensScript.Content.localPosition = Vector3.zero;

        MemorHuiYisScript.DragMoveCtrScript.InternalPosBack();
        MemoryZhenCangsScript.DragMoveCtrScript.InternalPosBack();
        MemoryYueHuisScript.DragMoveCtrScript.InternalPosBack();
        MemoryZiPaisScript.DragMoveCtrScript.InternalPosBack();
        MemoryXieZhensScript.DragMoveCtrScript.InternalPosBack();
    }

    public void TheDisLocked()
    {
        StartCoroutine(DisIsLocked());
    }

    IEnumerator DisIsLocked()
    {
        yield return new WaitForSeconds(0.4f);
        bIsLock = false;
    }

    /// <summary>
    /// Forwards to MemoryReturn.Click, so the same guards apply as for the on-screen button.
    /// </summary>
    public void Return()
    {
        _memoryRerturn.Click();
    }
    #endregion

}
