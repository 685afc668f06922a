/*
 * Singleton hub of the girl selection screen. It holds the scene references that the card, list
 * and button scripts reach through GirlPanel.Instance and plays the JumpOut and JumpIn clips.
 * JumpOut waits until every list card has finished loading.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class GirlPanel : MonoBehaviour
{

    public DragClick DragClickScript;
    public GameObject BottomObj;
    public GameObject StartGameObj;
    public GirlStartGame GirlStartGameScript;
    public Animation _animation;
    public GirlSetGirls GirlSetGirlsScript;

    public Girl MoveGirlScript;
    public GirlAttributes GirlAttributesScript;
    public GirlVoiceBtn GirlVoiceBtnScript;

    public GameObject BackMaskObj;

    public Camera _Camera;

    [HideInInspector]
    public Girl NowGirlScript;

    public GirlTipPanel GirlTipPanelSct;

    private byte byComplateCount;

    //对话框名称
    private GameObject SetNameObj;

    //单例
    public static GirlPanel _instance;

    private void Awake()
    {
        _instance = this;
        // Once the guide has begun (step above 0), the back mask is hidden.
        if (Commons.Instance.byGuideStep > 0)
        {
            BackMaskObj.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// 进场动画
    /// </summary>
    public void JumpOut()
    {
        _animation.Play("JumpOut");
    }
    /// <summary>
    /// 出场动画
    /// </summary>
    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }
    /// <summary>
    /// 进场动画之后的行为
    /// </summary>
    public void CanJumpOut()
    {
        // Counts list cards whose frames have loaded, so with three cards the third call plays
        // JumpOut. The count is never reset, so any later call plays it again.
        byComplateCount++;
        if (byComplateCount >= GirlSetGirlsScript.List_Girls.Count)
        {
            JumpOut();
        }
    }
    public void CloseMask()
    {
        if (Commons.Instance.byGuideStep > 0)
        {
            BackMaskObj.SetActive(false);
        }
    }

    public static GirlPanel Instance
    {
        get
        {
            return _instance;
        }
    }
    private void OnDestroy()
    {
        _instance = null;
    }
}
