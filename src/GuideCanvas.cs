/*
 * Runs a scripted beginner tutorial over the game's UI. The number in Commons.Instance.byGuideStep
 * picks a handler named StepFunc plus that number, and InputContent or SetStep calls it through
 * Unity's SendMessage. Each handler shows dialogue text, places a tip frame, tap finger, scroll
 * hint or particle marker over a scene object, toggles the two masks and plays a voice clip.
 * NextStep advances the counter and dispatches again, and several handlers first wait in
 * coroutines for a delay, for a UI object to appear, or for bPanelIsOpen to become true. Some
 * steps report a step value to the server with CTS_SaveNewbie, while the study, special event,
 * calendar and data sub-guides go through the same NextStep, chosen by byWitchBlock and indexed by
 * byOtherGuideStep.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ProtoMain;

//新手
public class GuideCanvas : MonoBehaviour {
    public Text ContentTxt;
    public GuideTipFrameAni GuideTipFrameAniScript;
    public Image TipFingerImg;
    public Image BackMaskImg;
    public Image ContBackImg;
    public Image ScrollTipImg;
    public Canvas TheCanvas;
    public Image FriendHeadImg;
    public GameObject BackFrameObj;
    public GameObject NextMaskObj;
    public GuideClickFinger GCFScript;

    public bool bCanIsDataPanel;        //能不能点击资料面板

    public GameObject TiShiParObj;      //提示开阔面板预设

    //通用变量
    [HideInInspector]
    public byte byWitchBlock;
    [HideInInspector]
    public byte byOtherGuideStep;
    /// <summary>
    /// bPanelIsOpen works as a handshake: the coroutines for steps 11, 16, 66 and 70 poll it every
    /// frame and set it back to false once their hints are placed; inside this class only
    /// StepFunc15 and WaitFunc69 set it to true.
    /// </summary>
    [HideInInspector]
    public bool bPanelIsOpen;
    /// <summary>
    /// Guards the 0.5 second delay NextStep uses when leaving step 0, so repeated taps during that
    /// wait start only one Step1Wait.
    /// </summary>
    [HideInInspector]
    public bool bIsWaitingNext;
    /// <summary>
    /// Holds only the most recently created hint particle: CreateTiShiPartical overwrites it, and
    /// DeleteTiShiPartical destroys only that one.
    /// </summary>
    GameObject tishiPObj;
    /// <summary>
    /// Shared across steps: a step stores its target's RectTransform so the tip frame can copy its
    /// size, and WaitFunc11 and WaitFunc66 reuse a non-null stored value instead of reading their
    /// own target again.
    /// </summary>
    RectTransform tempRTF;
    /// <summary>
    /// Used by WaitFunc76 and the repeated RepeatPos call. Other steps declare a local targetObj
    /// that hides this field, so they do not change what RepeatPos follows.
    /// </summary>
    GameObject targetObj;
    
	//步数。方法名对应数组
	Dictionary<byte,string> Dic_Contents=new Dictionary<byte, string>();

	//初始化
	void Start () {
        // Assigns the main camera only when the canvas has none, so a camera already set on the
        // canvas is kept.
        if (TheCanvas.worldCamera == null)
        {
            TheCanvas.worldCamera = GameMain.Instance.m_MainCamera;
        }
        // A step of 210 or more means the tutorial is finished. The dictionary then stays empty
        // and byWitchBlock keeps its default 0, so NextStep falls into its switch, finds no case
        // and only plays the button sound.
        if (Commons.Instance.byGuideStep < 210)
        {
            //先赋值步数数组，从0开始步数。
            string tempstr = string.Empty;
            // Keys run from 0 to shGuideCount minus 1; a count of 88, for example, would map 0 to
            // StepFunc0 through 87 to StepFunc87.
            for (int i = 0; i < Commons.Instance.shGuideCount; i++)
            {
                tempstr = "StepFunc" + i;
                Dic_Contents.Add((byte)i, tempstr);
            }

            // 100 marks the main tutorial as the active block; the values 1 to 4 select the
            // sub-guides handled in NextStep's switch.
            byWitchBlock = 100;
            // Resumes at the stored step, so a stored 23 starts directly at StepFunc23.
            InputContent();
        }
	}
	
	//更新
	void Update () {
	
	}

    //关闭背景
    public void CloseMask()
    {
        BackMaskImg.gameObject.SetActive(false);
    }

    //给Content赋值
    public void SetContent(string Content)
    {
        // Setting text also shows the dialogue frame, so a step that follows CloseOther or
        // CloseAll gets the frame back just by calling this.
        ContentTxt.text = Content;
        if (!BackFrameObj.activeSelf)
        {
            BackFrameObj.SetActive(true);
        }
	}

    ///判断要不要保存步数
    public void JugmentSaveStep()
    {
        // Maps a checkpoint step to the value sent to the server: 4 sends 5, 22 sends 23, 36 sends
        // 37, 50 sends 51, 61 sends 62, and 87 sends 210, the value Start and NextStep treat as
        // finished. Any other step sends nothing, and the local counter is never changed here.
        if (Commons.Instance.byGuideStep == 4)
        {
            CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
            mSendPtoto.value = 5;
            ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
        }
        else if (Commons.Instance.byGuideStep == 22)
        {
            CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
            mSendPtoto.value = 23;
            ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
        }
        else if (Commons.Instance.byGuideStep == 36)
        {
            CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
            mSendPtoto.value = 37;
            ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
        }
        else if (Commons.Instance.byGuideStep == 50)
        {
            CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
            mSendPtoto.value =51;
            ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
        }
        else if (Commons.Instance.byGuideStep == 61)
        {
            CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
            mSendPtoto.value = 62;
            ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
        }
        else if (Commons.Instance.byGuideStep == 87)
        {
            CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
            mSendPtoto.value = 210;
            ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
        }
    }

    //重新选择妹子
    public void ReSelectGirl()
    {
        // Rewinds to step 0 and runs StepFunc0 again, then hides the tap finger left from the
        // selection step.
        Commons.Instance.byGuideStep = 0;
        InputContent();
        GCFScript.gameObject.SetActive(false);
    }

    //设置当前步骤(跳转)
    public void SetStep(byte step)
    {
        // Dispatches by method name without using the dictionary, so it works even when Start
        // skipped filling it. SendMessage requires a receiver by default and reports an error when
        // no StepFunc with that number exists.
        Commons.Instance.byGuideStep = step;
        SendMessage("StepFunc"+step);
    }

    //返回各个区域状态
    public bool GetBackFrameObj
    {
        get { return BackFrameObj.activeSelf; }
    }

    //生成一个提示Parical
    public void CreateTiShiPartical(Transform target)
    {
        // The copy is placed at the target's world position before it is parented. SetParent keeps
        // world position by default, so the marker stays over the target inside its parent's
        // hierarchy, and the half scale is then applied as a local scale.
        tishiPObj = Instantiate(TiShiParObj);
        tishiPObj.transform.position = target.transform.position;
        tishiPObj.transform.SetParent(target.parent);
        tishiPObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    //删除提示Parical
    public void DeleteTiShiPartical()
    {
        if (tishiPObj != null)
        {
            Destroy(tishiPObj);
        }
    }

    //设置提示框的位置
    public void SetTipFramePos(Vector3 pos, int width, int height)
    {
        // Sets the world position first, then zeroes the local z, so the frame lies on the canvas
        // plane whatever depth the target had.
        GuideTipFrameAniScript.transform.position = pos;
        GuideTipFrameAniScript.transform.localPosition = new Vector3(GuideTipFrameAniScript.transform.localPosition.x
        , GuideTipFrameAniScript.transform.localPosition.y
        , 0);

        // Steps pass either fixed sizes such as 150 by 150 or their target's own sizeDelta, which
        // makes the frame match the button it surrounds.
        GuideTipFrameAniScript._frameImg.rectTransform.sizeDelta = new Vector2(width, height);

        
        if (GuideTipFrameAniScript.gameObject.activeSelf != true)
        {
            GuideTipFrameAniScript.gameObject.SetActive(true);
        }
        // The frame animation restarts on every call, including each repeated call from RepeatPos.
        GuideTipFrameAniScript.StartAni();//提示框动画
    }

    //滑动提示
    public void SetTipScrollPos(Vector3 pos)
    {
        // Uses the same world-then-flatten placement as SetTipFramePos, but has no size and no
        // animation.
        ScrollTipImg.transform.position = pos;
        ScrollTipImg.transform.localPosition = new Vector3(ScrollTipImg.transform.localPosition.x
        , ScrollTipImg.transform.localPosition.y
        , 0);
        if (ScrollTipImg.gameObject.activeSelf != true)
        {
            ScrollTipImg.gameObject.SetActive(true);
        }
    }

    //设置手指提示位置
    public void SetTipFingerPos(Vector3 pos)
    {
        // Unlike the frame and scroll hint, the finger's local z is not flattened here.
        TipFingerImg.transform.position = pos;

        if (TipFingerImg.gameObject.activeSelf != true)
        {
            TipFingerImg.gameObject.SetActive(true);
        }
    }

    //设置点击动画位置
    public void SetClickFingerPos(Vector3 pos)
    {
        GCFScript.transform.position = pos;
        // StartClickAni runs only when the finger was inactive, so steps that reuse an already
        // visible finger call StartClickAni again themselves.
        if (GCFScript.gameObject.activeSelf != true)
        {
            GCFScript.gameObject.SetActive(true);
            GCFScript.StartClickAni();
        }
    }

    //设置页面相机
    public void SetCanvasCamera(Camera camera)
    {
        // Steps whose target sits under SystemCamera/SystemCanvas switch to
        // Commons.Instance.SystemCamera, and later steps switch back to the main camera.
        TheCanvas.worldCamera = camera;
    }


	/// <summary>
	/// 通用功能
	/// </summary>
	//方法名查找功能
	public void InputContent()
	{
		// The dictionary indexer throws KeyNotFoundException when the step has no entry, for
		// example when Start skipped the fill because the step was already 210 or more.
		SendMessage (Dic_Contents [Commons.Instance.byGuideStep] );
	}

	//下一步(整体加一)
	public void NextStep()
	{
        // Main-tutorial branch: taken only while the step is below 210 and no sub-guide has
        // changed byWitchBlock away from 100.
        if (Commons.Instance.byGuideStep < 210 && byWitchBlock == 100)
        {
            if (byWitchBlock == 100)
            {
                // From any step above 0 the counter increments and the next handler runs at once,
                // so a handler that calls NextStep itself chains straight into the following one.
                if (Commons.Instance.byGuideStep > 0)
                {
                    Commons.Instance.byGuideStep++;
                    InputContent();
                }
                else
                {
                    // Step 0 advances only after Step1Wait's 0.5 second delay. A second call
                    // during that delay returns here, so two quick taps still move the step from 0
                    // to 1 only once.
                    if (bIsWaitingNext)
                    {
                        return;
                    }
                    bIsWaitingNext = true;
                    StartCoroutine(Step1Wait());
                }
                
            }
        }
        else
        {
            // Sub-guides dispatch by block and byOtherGuideStep; for example block 2 with step 1
            // calls StudyEvent1. Each event handler moves byOtherGuideStep itself, and a block
            // value with no case does nothing.
            switch (byWitchBlock)
            {
                case 1:           //特殊事件
                    SendMessage("SpecialEvent" + byOtherGuideStep);      //下一步
                    break;
                case 2:             //学习界面事件
                    SendMessage("StudyEvent" + byOtherGuideStep);      //下一步
                    break;
                case 3:
                    SendMessage("CalenderEvent" + byOtherGuideStep);      //下一步
                    break;
                case 4:
                    SendMessage("DataEvent" + byOtherGuideStep);      //下一步
                    break;
            }
            
        }
        // The button sound plays on every path except the early return for a pending step-0
        // advance.
        MainAudioSources.Instance.PlayEffectSound(eButtons.botton02);
	}
    IEnumerator Step1Wait()
    {
        yield return new WaitForSeconds(0.5f);
        Commons.Instance.byGuideStep++;
        InputContent();
        // The flag clears only after the new handler has run, so a tap during the delay cannot add
        // a second advance.
        bIsWaitingNext = false;
    }

    //设置内容位置（可以是向量，后面的坐标当做偏移量处理）
    public void ContentPos(Vector3 Pos)
    {
        // Sets the dialogue frame's local position. Callers that want only a horizontal move pass
        // the frame's current y, as StepFunc7 does with an x of 200.
        BackFrameObj.transform.localPosition = Pos;
    }
    //关闭除了背景的其他
    public void CloseOther()
    {
        // Differs from CloseAll only in turning the background mask on rather than off, so the
        // screen stays covered while every hint is hidden.
        BackMaskImg.gameObject.SetActive(true);
        NextMaskObj.SetActive(false);
        GCFScript.CancelClicking();
        BackFrameObj.SetActive(false);
        GuideTipFrameAniScript.gameObject.SetActive(false);
        GuideTipFrameAniScript.CancalAni();
        GCFScript.gameObject.SetActive(false);
        GCFScript.CancelClicking();
        GCFScript.CancelScroll();
        ScrollTipImg.gameObject.SetActive(false);
    }
    //关闭所有
    public void CloseAll()
    {
        // Hides every guide element including the background mask, leaving the underlying UI
        // uncovered until a later step shows something.
        BackMaskImg.gameObject.SetActive(false);
        NextMaskObj.SetActive(false);
        BackFrameObj.SetActive(false);
        GuideTipFrameAniScript.gameObject.SetActive(false);
        GuideTipFrameAniScript.CancalAni();
        GCFScript.gameObject.SetActive(false);
        GCFScript.CancelClicking();
        GCFScript.CancelScroll();
        ScrollTipImg.gameObject.SetActive(false);
    }

	/// <summary>
	/// 方法回调
	/// </summary>
	public void StepFunc0(){	//0：第一步，自选妹子，没有框
		SetContent("选择一个你中意的女孩，开始和她的故事吧。");
		// Goes through Commons.Instance.GuideCanvasScript rather than this component's own fields;
		// this acts on this canvas only when that reference points here.
		Commons.Instance.GuideCanvasScript.BackMaskImg.gameObject.SetActive(false);
		Commons.Instance.GuideCanvasScript.BackFrameObj.SetActive(true);
		Commons.Instance.GuideCanvasScript.NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide00);
        
	}
	public void StepFunc1(){	//1:自选妹子，选择妹子
		//选择妹子
        GameObject targetObj = GameObject.Find("GirlsCanvas(Clone)/Bottom/Missions/ViewPoint/Content/Girl(Clone)");
        SetClickFingerPos(targetObj.transform.position);
        // Called again because SetClickFingerPos starts the animation only when the finger was
        // inactive.
        GCFScript.StartClickAni();
        NextMaskObj.SetActive(false);
	}
	public void StepFunc2(){	//2:
        //确认选择
        CloseOther();
	}
	public void StepFunc3(){	//3:开始游戏
        SetContent("点击<color=#E36280FF>开始游戏</color>，开始一场美妙恋爱吧！");
		BackMaskImg.gameObject.SetActive(false);
        // The start button must already be active under GirlsCanvas(Clone) when step 3 runs, or
        // the lookup returns null.
        GameObject targetObj = GameObject.Find("GirlsCanvas(Clone)/Center/StartGame/StartGameBtn");
        SetClickFingerPos(targetObj.transform.position);
        GCFScript.StartClickAni();
        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide02);
	}
	public void StepFunc4(){	//4：清楚所有提示信息
		//清理所有
		CloseAll ();
	}
	public void StepFunc5(){	//5：第二步，开始行动，出现提示框
		// Main-screen targets follow, so the canvas goes back to the main camera.
		SetCanvasCamera (GameMain.Instance.m_MainCamera);

        SetContent("hi~我是你的好兄弟，齐浩，别再吐槽我的头像了。要想追到妹子就要认真听我的讲解噢！");
		BackMaskImg.gameObject.SetActive (false);
        NextMaskObj.gameObject.SetActive(true);
        GCFScript.CancelClicking();

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide03);
        
	}
	public void StepFunc6(){	//6：数值提示，根据是男是女改变提示位置
        SetContent("看！这里是女孩对你的感情值，到100%的话就可以发生奇妙的事情噢！");
        GameObject tempObj = GameObject.Find("Canvas/TopGroup/Girls/Girl1");
        NextMaskObj.gameObject.SetActive(false);
        // Frames the first girl entry of the top group with a fixed 210 by 240 box.
        SetTipFramePos(tempObj.transform.position, 210, 240);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide04);
	}
    public void StepFunc7()
    {//7：任务报错界面，要自己设置
        SetContent("请点击这里的<color=#3bfe52>任务</color>按钮。" );
        GameObject targetObj = MainBtnsCtr.Instance.MIBtnScript.gameObject;
        SetTipFramePos(targetObj.transform.position, 150, 150);

        // Keeps the dialogue's current height and moves it to an x of 200.
        ContentPos(new Vector3(200, BackFrameObj.transform.localPosition.y, 0));
        // This marker survives CloseOther in StepFunc8 and is destroyed by DeleteTiShiPartical in
        // StepFunc9.
        CreateTiShiPartical(targetObj.transform);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide05);
    }
	public void StepFunc8(){	//8 消除任务提示
		//清理所有
		CloseOther();
	}
	public void StepFunc9(){	//9 正式进入任务步骤
        //清除任务界面的提示
        DeleteTiShiPartical();
        // The mission button lookup runs 0.5 seconds after the marker is removed.
        StartCoroutine(WatiFunc9());
	}
    IEnumerator WatiFunc9()
    {
        yield return new WaitForSeconds(0.5f);
        SetContent("点击<color=#3bfe52>开始任务</color>吧，这样就能获得感情值，提升女孩的好感噢。");
        GameObject targetObj = GameObject.Find("MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/StartWork");
        // Stored in tempRTF, where WaitFunc11 reuses it if it is still set.
        tempRTF = targetObj.GetComponent<RectTransform>();
        SetTipFramePos(targetObj.transform.position, (int)tempRTF.sizeDelta.x, (int)tempRTF.sizeDelta.y);
        ContentPos(new Vector3(200, BackFrameObj.transform.localPosition.y, 0));
        BackMaskImg.gameObject.SetActive(false);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide06);
    }
    public void StepFunc10()
    {
        //若引导跳到10，则不继续往下走，直接跳11
        CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
        // Reports 11 to the server without changing the local step or calling NextStep.
        mSendPtoto.value = 11;
        ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
    }
    public void StepFunc11()
    {//11 完成任务，提示框，选择领取
        CloseAll();
        // Everything is hidden first; the hint returns only once the coroutine sees bPanelIsOpen.
        StartCoroutine(WaitFunc11());
    }
    IEnumerator WaitFunc11()
    {
        // Polls once per frame until bPanelIsOpen is true. The flag is reset to false below, so
        // the next waiting step needs a new signal.
        while (!bPanelIsOpen)
        {
            yield return null;
        }
        SetContent("时间就是金钱，点击立即完成，获得感情值。");
        GameObject targetObj = GameObject.Find("MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/StartWork");
        // Retries the lookup every frame until the button exists and is active.
        while (targetObj == null)
        {
            targetObj = GameObject.Find("MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/StartWork");
            yield return null;
        }
        // Reuses the rectangle stored by WaitFunc9 when it is still set; only a null value
        // triggers a fresh read from targetObj.
        if (tempRTF == null)
        {
            tempRTF = targetObj.GetComponent<RectTransform>();
        }
        SetTipFramePos(targetObj.transform.position, (int)tempRTF.sizeDelta.x
            , (int)tempRTF.sizeDelta.y);
        ContentPos(new Vector3(200, BackFrameObj.transform.localPosition.y, 0));
        BackMaskImg.gameObject.SetActive(false);
        bPanelIsOpen = false;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide07);
    }
    public void StepFunc12()
    {//12：充值提示框
        // Step 13 targets a button under SystemCamera, so the canvas switches cameras before the
        // 0.5 second wait.
        SetCanvasCamera(Commons.Instance.SystemCamera);
        StartCoroutine(WaitFunc12());
    }
    IEnumerator WaitFunc12()
    {
        //先等待0.5秒创建提示框
        yield return new WaitForSeconds(0.5f);
        // NextStep from here moves step 12 to 13.
        NextStep();
    }
    public void StepFunc13()
    {//13：点确定
        SetContent("点击确定。");
        GameObject targetObj = GameObject.Find("SystemCamera/SystemCanvas/SystemMessage/Sure");
        tempRTF = targetObj.GetComponent<RectTransform>();
        SetTipFramePos(targetObj.transform.position, (int)tempRTF.sizeDelta.x
            , (int)tempRTF.sizeDelta.y);
        // Fixed dialogue position left of center, next to the system dialog's confirm button.
        ContentPos(new Vector3(-200, -60, 0));

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide08);
    }
    public void StepFunc14()
    {//14:确定充值，关闭界面，到下一步
        // Steps 14 and 15 both report 16; step 14 then hides its hints but keeps the background
        // mask on.
        CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
        mSendPtoto.value = 16;
        ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
        CloseOther();

    }
	public void StepFunc15(){	//15:进入教程，该步骤有小人点击动画。第一个任务完成提示框
		CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
		mSendPtoto.value = 16;
		ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);


		SetCanvasCamera (GameMain.Instance.m_MainCamera);
        //检测到面板被打开则开始引导，不等延迟
        bPanelIsOpen = true;
        StartCoroutine(WaitFunc15());
	}
    IEnumerator WaitFunc15()
    {
        // After two seconds NextStep moves the step to 16.
        yield return new WaitForSeconds(2f);
        NextStep();
    }
	public void StepFunc16(){	//16:点击领取。
        //检测到面板被打开则开始引导
        StartCoroutine(WaitFunc16());
	}
    IEnumerator WaitFunc16()
    {
        while (!bPanelIsOpen)
        {
            yield return null;
        }
        SetContent("点击领取。");
        GameObject targetObj = GameObject.Find("MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/StartWork");
        tempRTF = targetObj.GetComponent<RectTransform>();
        SetTipFramePos(targetObj.transform.position, (int)tempRTF.sizeDelta.x
            , (int)tempRTF.sizeDelta.y);
        ContentPos(new Vector3(200, -60, 0));
        BackMaskImg.gameObject.SetActive(false);
        // Reset so the following waits need a new open signal.
        bPanelIsOpen = false;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide09);
    }
    public void StepFunc17()
    {//17：完成第一个任务
        CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
        // Reports 19 to the server; the local step does not change here.
        mSendPtoto.value = 19;
        ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
    }
	public void StepFunc18(){	//18:返回去，服务器里知道，成就，看到好感度变化
		SetContent("效果明显呢，女主对我们的好感又提升了，让我们回房间看看会发生什么吧。");
        GameObject targetObj = GameObject.Find("MissionCanvas(Clone)/Bottom/BottomBar/Bar/ReturnBtn");
        SetTipFramePos(targetObj.transform.position, 120, 120);
        ContentPos(new Vector3(200, -60, 0));
        BackMaskImg.gameObject.SetActive(false);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide10);
	}
	public void StepFunc19(){	//19:清空提示
        CloseOther();
	}
	public void StepFunc20(){	//20:继续到下一步
        SetCanvasCamera(Commons.Instance.SystemCamera);
        // Same pattern as step 12: switch to the system camera, wait 0.5 seconds, then NextStep
        // moves the step to 21.
        StartCoroutine(WaitFunc20());
	}
    IEnumerator WaitFunc20()
    {
        yield return new WaitForSeconds(0.5f);
        NextStep();
    }
    public void StepFunc21()
    {//21：点击返回
        SetContent("今天就这样，我们到明天看看吧。");
        GameObject targetObj = GameObject.Find("SystemCamera/SystemCanvas/SystemMessage/Sure");
        tempRTF = targetObj.GetComponent<RectTransform>();
        SetTipFramePos(targetObj.transform.position, (int)tempRTF.sizeDelta.x
            , (int)tempRTF.sizeDelta.y);
        ContentPos(new Vector3(-200, -60, 0));

        // Removes the background mask so the system dialog can be tapped.
        CloseMask();

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide11);
    }
    public void StepFunc22()
    {//22:关掉所有
        CloseAll();
    }
	public void StepFunc23(){	//23:开启主界面教程
		SetCanvasCamera (GameMain.Instance.m_MainCamera);
        SetContent("我们已经获得了女孩的微聊。");
        ContentPos(new Vector3(200, -60, 0));
        // Shows the frame explicitly, although SetContent above has already activated it.
        BackFrameObj.SetActive(true);
        CloseMask();
		NextMaskObj.gameObject.SetActive (true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide12);
	}

    public void StepFunc24()
    {
        //点击微信,跳过后面的招待
        SetContent("看，点击微聊,主动和她聊天吧。");
        GameObject targetObj = MainBtnsCtr.Instance.WXBtnScript.gameObject;
        SetTipFramePos(targetObj.transform.position, 150, 150);
        ContentPos(new Vector3(200, -60, 0));
        NextMaskObj.gameObject.SetActive(false);
        // The marker stays through CloseOther in StepFunc25 and is removed in StepFunc26.
        CreateTiShiPartical(targetObj.transform);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide13);
    }
	public void StepFunc25(){	//25:关闭招待
        CloseOther();
	}
	public void StepFunc26(){	//26:开始微信的微聊
        DeleteTiShiPartical();
        SetContent("点击这里的白色对话框，选择一个你觉得合适的开场白。选择对话");
        ContentPos(new Vector3(0, 300, 0));
        SetClickFingerPos(MicroChatTwoPanel.Instance.MesFrameScript.transform.position);
        // Raises the finger 30 local units above the message frame's position.
        GCFScript.transform.localPosition += new Vector3(0, 30, 0);
        BackMaskImg.gameObject.SetActive(false);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide14);
	}
	public void StepFunc27(){	//27:关闭界面
        CloseOther();
	}
	public void StepFunc28(){	//28:我们的选项
        SetContent("如果选择符合女孩子的心意的话，就会增加感情值,反之的话，就会让女孩子伤心噢，选择一条吧！");
        // A large 960 by 310 frame around the guide point, whose height is then forced to a local
        // y of -60.
        SetTipFramePos(MicroChatTwoPanel.Instance.MesFrameScript._GuidPointTrans.position, 960, 310);
        GuideTipFrameAniScript.transform.localPosition = new Vector3(GuideTipFrameAniScript.transform.localPosition.x
            , -60
            , 0);
        BackMaskImg.gameObject.SetActive(false);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide15);
	}
	public void StepFunc29(){	//29:发送
        SetContent("点击发送，就可以跟心仪的女孩聊天了。");
        // The dialogue frame is hidden even though SetContent just showed it, so only the tip
        // frame remains.
        BackFrameObj.SetActive(false);
        tempRTF = MicroChatTwoPanel.Instance.SendRecivBtnScript.GetComponent<RectTransform>();
        SetTipFramePos(MicroChatTwoPanel.Instance.SendRecivBtnScript.transform.position, (int)tempRTF.sizeDelta.x
            , (int)(tempRTF.sizeDelta.y + 20f));
	}
    public void StepFunc30()
    {//30:选择合适
        SetContent("明智的选择，不错噢~");
        NextMaskObj.SetActive(true);
        BackMaskImg.gameObject.SetActive(false);
        BackFrameObj.SetActive(false);
        ContentPos(new Vector3(0, 0, 0));
        GuideTipFrameAniScript.gameObject.SetActive(false);
    }
    public void StepFunc31()
    {//31：被回复
        SetContent("女孩每次回复的时间都是不确定的，你可要耐心等待啊！");
        NextMaskObj.SetActive(true);
        BackMaskImg.gameObject.SetActive(false);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide16);
    }
    public void StepFunc32()
    {//32:回复提示
        SetContent("当然，我们也可以运用一下我们的洪荒之力。点击立即回复，就可以立即得到女孩的回应了。");
        NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide17);
    }
	public void StepFunc33(){	//33:继续微聊对话框
        CloseOther();
        SetContent("让我们继续完成微聊吧。");
        NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide18);
	}
	public void StepFunc34(){	//34:清理所有
		CloseAll ();
	}
    public void StepFunc35()
    {//35:记得完成微聊界面
        SetContent("记得每次都要完成微聊噢，不然是无法推进故事发展的。");
        CloseMask();
        NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide19);
    }
	public void StepFunc36(){	//36：清理对话框
		CloseAll();
	}
    public void StepFunc37()
    {//37:进入朋友圈
        CloseOther();
        // NextStep runs synchronously, so StepFunc38 runs inside this same call.
        NextStep();
    }
    IEnumerator WaitFunc37()
    {
        yield return new WaitForSeconds(0.5f);
        NextStep();
    }
    public void StepFunc38()
    {//38:朋友圈解锁
        SetContent("快看！现在我们又有女孩的朋友圈了！");
        NextMaskObj.SetActive(true);
        ContentPos(new Vector3(230, -60, 0));
        CloseMask();

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide20);
    }
    public void StepFunc39()
    {//39:朋友圈按钮，关闭中间页面
        SetContent("点击朋友圈，进去看看女孩都说了些什么。");
        SetTipFramePos(MainBtnsCtr.Instance.PYBtnScript.transform.position, 160, 160);
        NextMaskObj.SetActive(false);
        CreateTiShiPartical(MainBtnsCtr.Instance.PYBtnScript.transform);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide21);
    }
	public void StepFunc40(){	//40:清理提示

		CloseOther ();
	}
    public void StepFunc41()
    {//41:朋友圈引导

        //检测所有的点赞是否完成，没有的话就继续，有的话就跳到46
        bool bIsAllComplete = false;
        // Scans from index 2; any entry with choose equal to 0 sets the flag and keeps the normal
        // step 41 flow. If none is found, including when the list has two or fewer entries, the
        // step reports 48, clears the screen and jumps straight into StepFunc46.
        for (int i = 2; i < GameMain.m_GirlBinaryData.Girl_pylist.Count; i++)
        {
            if (GameMain.m_GirlBinaryData.Girl_pylist[i].choose == 0)
            {
                bIsAllComplete = true;
                break;
            }
        }
        if (!bIsAllComplete)
        {
            CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
            mSendPtoto.value = 48;
            ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
            CloseAll();
            // The counter is set before the call, so a later NextStep continues from 46 to 47.
            Commons.Instance.byGuideStep = 46;
            StepFunc46();
            return;
        }
        

        DeleteTiShiPartical();
        SetContent("这里就是朋友圈啦，可以滑动查看信息。");
        BackMaskImg.gameObject.SetActive(false);
        // The finger image is moved here but not activated; the visible hints are the scroll hint
        // and the click finger.
        TipFingerImg.transform.position = FriendCircle.Instance.transform.position;
        SetTipScrollPos(FriendCircle.Instance.transform.position);
        ContentPos(new Vector3(-200, -50, 0));
        // GCFScript is not repositioned first, so this shifts it 300 local units right of wherever
        // the previous step left it.
        GCFScript.transform.localPosition += new Vector3(300, 0, 0);
        // Places the scroll hint 250 local units right of the friend circle's position.
        ScrollTipImg.transform.localPosition += new Vector3(250, 0, 0);
        GCFScript.StartClickAni();
        GCFScript.StartScroll();
        NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide22);
    }
    public void StepFunc42()
    {//42：添加评论
        CloseOther();
        SetContent("嗯，完成得很好，这里可以查看朋友们给她的评论。");
        BackMaskImg.gameObject.SetActive(false);
        NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide23);
    }
    public void StepFunc43()
    {//43：点击评论按钮本身
        SetContent("当然，我们也可以给女孩留评论噢，点击评论按钮。");
        NextMaskObj.SetActive(false);
        // Targets the comment button of the first friend message, so List_FriendMes needs at least
        // one entry by this step.
        SetClickFingerPos(FriendCircle.Instance.FriendMessagesScript.List_FriendMes[0].FriendBtnsScript.WordBtnObj.transform.position);
        GCFScript.StartClickAni();

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide24);
    }
    public void StepFunc44()
    {//44：最后完成朋友圈界面
        // Cancels and deactivates the finger so SetClickFingerPos below finds it inactive and
        // starts its animation again.
        GCFScript.CancelClicking();
        SetContent("再选择你中意的评论。");
        ContentPos(new Vector3(0, 300, 0));
        GCFScript.gameObject.SetActive(false);

        SetClickFingerPos(FriendCircle.Instance.PYMesFrameScript.Arr_PYMesSelect[1].transform.position);
        // Replaces the position SetClickFingerPos just set with a fixed local position.
        GCFScript.transform.localPosition = new Vector3(280, -40, 0);
        GCFScript.StartClickAni();

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide25);
    }
    public void StepFunc45()
    {//45：点击发送
        SetContent("点击发送");
        ContentPos(new Vector3(-200, -50, 0));
        SetClickFingerPos(FriendCircle.Instance.PYesndMes.transform.position);

        //发送引导记录
        CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
        // Reports 48, the same value the step 41 shortcut sends.
        mSendPtoto.value =48;
        ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide26);
    }
    public void StepFunc46()
    {//46
        CloseOther();
        SetContent("另外，还可以为女主的朋友圈点赞噢，但是要记得，不是所有的都能点赞，你懂的（手点击点赞按钮）");
        NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide27);
    }
    public void StepFunc47()
    {//47
        SetContent("让我们完成朋友圈和微聊，将好感值提升到100%吧。有感叹号的，都是可以完成的任务噢。");

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide28);
    }
    public void StepFunc48()
    {//48：清理所有
        CloseAll();
    }
    public void StepFunc49()
    {//49
        SetContent("已经到100%，让我们回到房间，看看什么发生了吧。");
        NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide29);
    }
    public void StepFunc50()
    {//50：清理所有
        CloseAll();
    }

    public void StepFunc51()
    {//51：女孩子接你电话
        SetContent("已努力了这么多，现在可以和女孩约会啦。");
        ContentPos(new Vector3(0, 200, 0));
        CloseMask();
        NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide30);
    }

    public void StepFunc52()
    {//52：电话回复你，找到电话按钮
        SetContent("点击约会，把心仪的女孩约出来吧。");
        NextMaskObj.SetActive(false);
        BackMaskImg.gameObject.SetActive(false);
        SetTipFramePos(MainBtnsCtr.Instance.PhoneBtnScript.transform.position, 160, 160);
        CreateTiShiPartical(MainBtnsCtr.Instance.PhoneBtnScript.transform);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide31);
    }
    public void StepFunc53()
    {//53：关闭界面
        CloseOther();
    }
    public void StepFunc54()
    {//54：约妹子，点击拨打电话
        DeleteTiShiPartical();
        SetContent("点击电话按钮，拨通电话。");
        BackMaskImg.gameObject.SetActive(false);
        tempRTF = PhonePanel.Instance.PhonePepoleScript.CallBtnTrans.GetComponent<RectTransform>();
        SetTipFramePos(PhonePanel.Instance.PhonePepoleScript.CallBtnTrans.position, (int)tempRTF.sizeDelta.x, (int)tempRTF.sizeDelta.y);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide32);
    }
    public void StepFunc55()
    {//55：关闭界面
        CloseOther();
    }
    public void StepFunc56()
    {//56：选择约会地点
        StartCoroutine(WaitFunc56());
    }
    IEnumerator WaitFunc56()
    {
        // Waits 0.8 seconds before reading the first place entry of PPP1.List_PP.
        yield return new WaitForSeconds(0.8f);
        SetContent("点击进入公寓周边。");
        BackMaskImg.gameObject.SetActive(false);
        tempRTF = PhonePlaceMainPanel.Instance.PPP1.List_PP[0].NextBtnTrans.GetComponent<RectTransform>();
        SetTipFramePos(PhonePlaceMainPanel.Instance.PPP1.List_PP[0].NextBtnTrans.position, (int)tempRTF.sizeDelta.x, (int)tempRTF.sizeDelta.y);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide33);
    }

    public void StepFunc57()
    {//57
        SetContent("点击选择楼下花园。");

        //引导发送
        CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
        // Reports 61 to the server while the local step stays at 57.
        mSendPtoto.value = 61;
        ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide34);
    }
    public void StepFunc58()
    {//58:清理所有
        CloseAll();
    }
    public void StepFunc59()
    {//59：约会后给提示
        SetContent("这样约会就算完成啦，约会可以提升感情值，还可以解锁写真福利噢。");
        ContentPos(new Vector3(0, -50, 0));
        NextMaskObj.gameObject.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide35);
    }
    public void StepFunc60()
    {//60
        SetContent("当然别忘了把其他任务都完成噢，特别是<color=#3bfe52>微聊</color>");

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide36);
    }
    public void StepFunc61()
    {//61：清理所有
        CloseAll();
    }
    public void StepFunc62()
    {//62：引导去打工
        CloseOther();
        // Hides hints now; the text and mask change come two seconds later.
        StartCoroutine(WaitFunc62());
    }
    IEnumerator WaitFunc62()
    {
        yield return new WaitForSeconds(2f);
        SetContent("要约会的话，钱是必不可少的，点击打工赚取我们的第一桶金吧。");
        NextMaskObj.gameObject.SetActive(true);
        BackMaskImg.gameObject.SetActive(false);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide37);
    }
    public void StepFunc63()
    {//63: 指向按钮，关闭界面
        CloseOther();
        StartCoroutine(WaitFunc63());
    }
    IEnumerator WaitFunc63()
    {
        // After one second the work button is framed and marked.
        yield return new WaitForSeconds(1f);
        SetContent("点击打工按钮。");
        ContentPos(new Vector3(0, 200, 0));
        NextMaskObj.gameObject.SetActive(false);
        SetTipFramePos(MainBtnsCtr.Instance.WKBtnScript.transform.position, 160, 160);
        BackMaskImg.gameObject.SetActive(false);
        CreateTiShiPartical(MainBtnsCtr.Instance.WKBtnScript.transform);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide38);
    }
    public void StepFunc64()
    {//64：关闭界面
        CloseOther();
    }
    public void StepFunc65()
    {//65：打工中引导
        // The coroutine starts before the marker is removed; the hint appears 0.5 seconds later.
        StartCoroutine(WaitFunc65());
        DeleteTiShiPartical();
    }
    IEnumerator WaitFunc65()
    {
        yield return new WaitForSeconds(0.5f);
        SetContent("先从最简单的工作开始做起吧，点击开始工作。");
        ContentPos(new Vector3(200, -50, 0));
        CloseMask();
        tempRTF = WorkPanel.Instance.WorkMissionsScript.List_WMS[0]._WMBScript.StartWorkBtn.GetComponent<RectTransform>();
        SetTipFramePos(WorkPanel.Instance.WorkMissionsScript.List_WMS[0]._WMBScript.StartWorkBtn.transform.position, (int)tempRTF.sizeDelta.x
            , (int)tempRTF.sizeDelta.y);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide39);
    }
    public void StepFunc66()
    {//66
        //检测到面板被打开则开始引导
        StartCoroutine(WaitFunc66());
    }
    IEnumerator WaitFunc66()
    {
        while (!bPanelIsOpen)
        {
            yield return null;
        }
        SetContent("让我们运用洪荒之力，加速完成吧，点击立即完成。");
        // Stops the frame animation; SetTipFramePos below starts it again.
        GuideTipFrameAniScript.CancalAni();
        ContentPos(new Vector3(200, -50, 0));
        CloseMask();

        // Reuses the rectangle stored by WaitFunc65 when it is still set.
        if (tempRTF == null)
        {
            tempRTF = WorkPanel.Instance.WorkMissionsScript.List_WMS[0]._WMBScript.StartWorkBtn.GetComponent<RectTransform>();
        }
        SetTipFramePos(WorkPanel.Instance.WorkMissionsScript.List_WMS[0]._WMBScript.StartWorkBtn.transform.position, (int)tempRTF.sizeDelta.x
            , (int)tempRTF.sizeDelta.y);
        bPanelIsOpen = false;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide40);
    }
    public void StepFunc67()
    {//67：继续到钻石不足提示框
        SetCanvasCamera(Commons.Instance.SystemCamera);
        StartCoroutine(WaitFunc67());
    }
    IEnumerator WaitFunc67()
    {
        yield return new WaitForSeconds(0.5f);
        // NextStep moves step 67 to 68.
        NextStep();
    }
    public void StepFunc68()
    {//68：钻石不足提示框，点击确定，下一步
        SetContent("点击确定。");
        GameObject targetObj = GameObject.Find("SystemCamera/SystemCanvas/SystemMessage/Sure");
        tempRTF = targetObj.GetComponent<RectTransform>();
        SetTipFramePos(targetObj.transform.position, (int)tempRTF.sizeDelta.x
            , (int)tempRTF.sizeDelta.y);
        // Keeps the dialogue's current height and moves it to an x of -200.
        ContentPos(new Vector3(-200, BackFrameObj.transform.localPosition.y, 0));


        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide08);
    }
    public void StepFunc69()
    {//69：回去时间不足引导
        SetCanvasCamera(GameMain.Instance.m_MainCamera);
        CloseOther();
        //检测到主界面按钮出现则开始引导
        StartCoroutine(WaitFunc69());
    }
    IEnumerator WaitFunc69()
    {
        yield return new WaitForSeconds(2f);
        // Setting the flag before NextStep lets WaitFunc70 pass its wait at once.
        bPanelIsOpen = true;
        NextStep();
    }
    public void StepOtherFunc69()
    {//主人把宝石花光了引导
        // Forces the counter to 69 and shows a message. The name does not follow the StepFunc
        // pattern, so only a direct call reaches it, and a later NextStep continues from 69 to 70.
        Commons.Instance.byGuideStep = 69;
        CloseOther();
        SetContent("抱歉，主人把宝石花光了，请耐心等待打工完成吧~");
    }
    public void StepFunc70()
    {//70：打工结束引导
        //检测到面板被打开则开始引导
        StartCoroutine(WaitFunc70());
    }
    IEnumerator WaitFunc70()
    {
        while (!bPanelIsOpen)
        {
            yield return null;
        }
        SetContent("点击领取。");
        ContentPos(new Vector3(200, -50, 0));
        CloseMask();
        tempRTF = WorkPanel.Instance.WorkMissionsScript.List_WMS[0]._WMBScript.StartWorkBtn.GetComponent<RectTransform>();
        SetTipFramePos(WorkPanel.Instance.WorkMissionsScript.List_WMS[0]._WMBScript.StartWorkBtn.transform.position, (int)tempRTF.sizeDelta.x
            , (int)tempRTF.sizeDelta.y);
        bPanelIsOpen = false;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide09);
    }
    public void StepFunc71()
    {//71：打工结束引导，返回按钮
        SetContent("点击返回。");
        // Reads the size of the work panel's return target for the frame.
        tempRTF = WorkPanel.Instance.GuideRturnTrans.GetComponent<RectTransform>();
        SetTipFramePos(WorkPanel.Instance.GuideRturnTrans.position, (int)tempRTF.sizeDelta.x
            , (int)tempRTF.sizeDelta.y);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide43);
    }
    public void StepFunc72()
    {//72：清除所有
        CloseOther();
    }
    public void StepFunc73()
    {//73：回归女孩页面引导
        SetContent("赚到钱了，给女孩买一份礼物吧。");
        ContentPos(new Vector3(-200, -60, 0));
        BackMaskImg.gameObject.SetActive(false);
        NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide44);
    }
    public void StepFunc74()
    {//74：关闭界面，商店按钮
        CloseOther();
        StartCoroutine(WaitFunc74());
    }
    IEnumerator WaitFunc74()
    {
        // Shows the shop hint 0.7 seconds after clearing.
        yield return new WaitForSeconds(0.7f);
        SetContent("点击商店");
        SetTipFramePos(MainBtnsCtr.Instance.ShopButton.transform.position, 160, 160);
        BackMaskImg.gameObject.SetActive(false);
        CreateTiShiPartical(MainBtnsCtr.Instance.ShopButton.transform);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide45);
    }
    public void StepFunc75()
    {//75：清除界面
        CloseOther();
    }
    public void StepFunc76()
    {//76：商店物品位置
        DeleteTiShiPartical();
        //使用延迟，因为动画带坐标生成
        StartCoroutine(WaitFunc76());
    }
    IEnumerator WaitFunc76()
    {
        // Waits one second, then polls every frame until the clothing button exists.
        yield return new WaitForSeconds(1f);
        targetObj = GameObject.Find("Shop(Clone)/All/Menu/Grid/ClothButton/Button");
        while (targetObj == null)
        {
            targetObj = GameObject.Find("Shop(Clone)/All/Menu/Grid/ClothButton/Button");
            yield return null;
        }
        // Every 0.3 seconds, starting after 0.3, RepeatPos places the frame on targetObj again so
        // it follows the button as it moves; steps 77, 78 and 79 each cancel it.
        InvokeRepeating("RepeatPos", 0.3f, 0.3f);
        SetContent("点击服装礼物。");
        ContentPos(new Vector3(200, -60, 0));
        BackMaskImg.gameObject.SetActive(false);
        SetTipFramePos(targetObj.transform.position, 240, 100);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide46);
    }
    private void RepeatPos()
    {
        // Reads the targetObj field, not a local, so it follows whatever WaitFunc76 found.
        SetTipFramePos(targetObj.transform.position, 240, 100);
    }
    public void StepFunc77()
    {
        CancelInvoke("RepeatPos");
        CloseOther();
    }
    public void StepFunc78()
    {
        CancelInvoke("RepeatPos");
        // After one second NextStep moves step 78 to 79.
        StartCoroutine(WaitFunc78());
    }
    IEnumerator WaitFunc78()
    {
        yield return new WaitForSeconds(1f);
        NextStep();
    }
    public void StepFunc79()
    {
        CancelInvoke("RepeatPos");
        SetContent("点击购买蛋挞");
        //进行检测
        StartCoroutine(WaitFunc79());
    }
    IEnumerator WaitFunc79()
    {
        // A local that hides the field, so RepeatPos's target is not touched here.
        GameObject targetObj = GameObject.Find("Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)/Buy");
        while (targetObj == null)
        {
            targetObj = GameObject.Find("Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)/Buy");
            yield return null;
        }
        SetTipFramePos(targetObj.transform.position, 220, 100);
        BackMaskImg.gameObject.SetActive(false);

        //发送一次记录完成
        CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
        // Reports 82 once the buy button has been found and framed.
        mSendPtoto.value = 82;
        ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide47);
    }
    public void StepFunc80()
    {
        SetContent("点击返回");
        GameObject targetObj = GameObject.Find("Shop(Clone)/All/BackButton");
        SetTipFramePos(targetObj.transform.position, 100, 100);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide43);
    }
    public void StepFunc81()
    {
        CloseOther();
        StartCoroutine(WaitFunc81());
    }
    IEnumerator WaitFunc81()
    {
        yield return new WaitForSeconds(1f);
        // NextStep moves step 81 to 82.
        NextStep();
    }
    public void StepFunc82()
    {
        SetContent("有了蛋挞，就可以直接送给女孩加好感哦！");
        BackMaskImg.gameObject.SetActive(false);
        NextMaskObj.SetActive(true);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide49);
    }
    public void StepFunc83()
    {
        SetContent("点击背包按钮，让我们找到之前买的蛋挞");
        ContentPos(new Vector3(-200, 200, 0));
        SetTipFramePos(MainBtnsCtr.Instance.BagBtnScript.transform.position, 160, 160);
        NextMaskObj.SetActive(false);
        CreateTiShiPartical(MainBtnsCtr.Instance.BagBtnScript.transform);

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide50);
    }
    public void StepFunc84()
    {
        CloseOther();
    }
    public void StepFunc85()
    {
        DeleteTiShiPartical();
        SetContent("点击赠送蛋挞，可以直接获得好感值噢！");
        BackMaskImg.gameObject.SetActive(false);
        NextMaskObj.SetActive(true);
        ContentPos(new Vector3(0, -60, 0));

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide51);
    }
    public void StepFunc86()
    {
        SetContent("记得要完成微聊，才能开启下一关噢！");

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide52);
    }
    public void StepFunc87()
    {
        // Set locally to 210 before reporting, so NextStep's main branch stops and Start skips the
        // tutorial on the next load.
        Commons.Instance.byGuideStep = 210;
        //保存完成步数
        CTS_SaveNewbie mSendPtoto = new CTS_SaveNewbie();
        mSendPtoto.value = 210;
        ManagerScript.Instance.m_ClientNetwork.Send(mSendPtoto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);

        //开启换女孩按钮
        MainBtnsCtr.Instance.ChangeGirlBtnScript.gameObject.SetActive(true);
        CloseAll();
    }

    //特殊事件引导
    public void SpecialEvent0()
    {
        // Takes over NextStep by setting block 1. byOtherGuideStep is incremented from its current
        // value rather than reset to 0 first, unlike the study, calendar and data guides.
        byWitchBlock = 1;
        byOtherGuideStep++;
        SetContent("今天是个特殊的日子，让我们看看有什么事情发生吧。");
        NextMaskObj.SetActive(true);
        BackMaskImg.gameObject.SetActive(false);
    }
    public void SpecialEvent1()
    {
        // Stores the PlayerPrefs key SPGuide as 1.
        PlayerPrefs.SetInt("SPGuide", 1);
        byOtherGuideStep++;
        GuideTipFrameAniScript.CancalAni();
        StartCoroutine(SpecialWait());
        NextMaskObj.SetActive(false);
    }
    IEnumerator SpecialWait()
    {
        //先去检查特殊事件是否出现，出现的话再创建
        while (MainBtnsCtr.Instance == null)
        {
            yield return null;
        }
        // Runs only after MainBtnsCtr.Instance exists, then frames and marks its SPETrans.
        SetTipFramePos(MainBtnsCtr.Instance.SPETrans.position, 160, 160);
        CreateTiShiPartical(MainBtnsCtr.Instance.SPETrans);
        BackMaskImg.gameObject.SetActive(false);
    }
    public void SpecialEvent2()
    {
        DeleteTiShiPartical();
        // Clears bHasCreateSpG on SpEventButton.Instance before hiding everything.
        SpEventButton.Instance.bHasCreateSpG = false;
        CloseAll();
    }
    public void SpecialEvent3()
    {
        SetContent("每个月都会有特别的日子，查看日历，提前做好准备有一定几率解锁福利视频噢。");
        CloseAll();
        NextMaskObj.SetActive(true);
    }
    public void SpecialEvent4()
    {
        SpEventButton.Instance.bHasCreateSpG = false;
        // Returns NextStep to the main block, then destroys this canvas object; coroutines and
        // repeating invokes on this component stop with it.
        byWitchBlock = 100;
        Destroy(gameObject);
    }

    //学习界面事件引导
    public void StudyEvent0()
    {
        byWitchBlock = 2;
        // Resets to 0 and then increments to 1, so the next NextStep calls StudyEvent1.
        byOtherGuideStep = 0;
        SetContent("德智体全面发展才能获得女孩的芳心，让我们开始充电学习知识吧");
        GuideTipFrameAniScript.gameObject.SetActive(false);
        BackMaskImg.gameObject.SetActive(false);
        NextMaskObj.SetActive(true);
        byOtherGuideStep++;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide53);
    }
    //学习界面2
    void StudyEvent1()
    {
        // Private, but SendMessage from NextStep still reaches it by name.
        SetContent("点击开始学习，可以获得能力提升");
        BackMaskImg.gameObject.SetActive(false);
        byOtherGuideStep++;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide55);
    }
    //学习界面3
    void StudyEvent2()
    {
        SetContent("约会中会不断出现能力考验，要时常记得提升自己的能力噢！");
        NextMaskObj.SetActive(true);
        byOtherGuideStep++;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide60);
    }
    void StudyEvent3()
    {
        // Returns to the main block and stores StudyNew as 1 in PlayerPrefs.
        byWitchBlock = 100;
        PlayerPrefs.SetInt("StudyNew", 1);
        CloseAll();
    }

    //日历界面事件引导
    public void CalenderEvent0()
    {
        byWitchBlock = 3;
        // Resets to 0 and then increments to 1, so the next NextStep calls CalenderEvent1.
        byOtherGuideStep = 0;
        SetContent("日历可是一个很重要东西哦！");
        GuideTipFrameAniScript.gameObject.SetActive(false);
        BackMaskImg.gameObject.SetActive(false);
        NextMaskObj.SetActive(true);
        byOtherGuideStep++;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide62);
    }
    //日历界面2
    public void CalenderEvent1()
    {
        SetContent("日历中显示了每个月重要的日子，那天都会发生特殊事件！");
        byOtherGuideStep++;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide64);
    }
    //日历界面3
    public void CalenderEvent2()
    {
        SetContent("记得根据安排提升自己的能力噢。");
        byOtherGuideStep++;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide65);
    }
    public void CalenderEvent3()
    {
        // Returns to the main block and stores CalendarNew as 1 in PlayerPrefs.
        byWitchBlock = 100;
        PlayerPrefs.SetInt("CalendarNew", 1);
        CloseAll();
    }

    //资料界面引导
    public void DataEvent0()
    {
        byWitchBlock = 4;
        // Resets to 0 and then increments to 1, so the next NextStep calls DataEvent1.
        byOtherGuideStep = 0;
        CloseOther();
        SetContent("资料界面，可以查看女主的各项资料噢");
        NextMaskObj.SetActive(true);
        byOtherGuideStep++;

        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide67);
    }
    public void DataEvent1()
    {
        // The voice clip starts before the text is set, unlike the other handlers.
        MainAudioSources.Instance.PlayGuildSound(eGuildSounds.guide69);
        SetContent("好啦，给你的提示就到这里了，之后怎么追女孩，就靠你自己喽，不懂的话，也可以电话联系我！");
        byOtherGuideStep++;
    }
    public void DataEvent2()
    {
        // Returns to the main block and stores DataNew as 1 in PlayerPrefs.
        byWitchBlock = 100;
        PlayerPrefs.SetInt("DataNew", 1);
        CloseAll();

    }
}
