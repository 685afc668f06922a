/*
 * Builds a scrollable chat history in a Unity panel from saved chat records and per-day JSON
 * files, and scrolls it with momentum, edge clamping, rebound and on-demand loading of earlier
 * days. Start loads the head textures, runs InitHistroyMes to lay out the newest day, then
 * WantSayContent to fetch the upcoming day's content for another panel. Each Update runs the
 * rebound and load-slide animations, then applies and damps momentum through MoveWithLerp. Pulling
 * past the top while older records remain slides the content, then LoadOtherMessage prepends the
 * previous day's frames. Every JSON read goes through LoadJson, which overwrites the shared
 * jsonMesContents, so each reader must finish its LoadJson first.
 */
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ProtoLogin;


public class WXDragPanel : MonoBehaviour {

    public Transform _contentTrans;
    /// <summary>
    /// Only the y component is ever set or read; ComputeMomentum feeds it, and Update zeroes it on
    /// a new mouse press or once it decays below 0.1.
    /// </summary>
    public Vector2 mMomentum = Vector2.zero;
    private Vector2 offset;
    /// <summary>
    /// Half the screen height in pixels, used as the distance from the content origin to the screen
    /// bottom when deciding how far to scroll.
    /// </summary>
    private int halfHeight;
    /// <summary>
    /// Drag gain in ComputeMomentum; with the 1.2 factor, each call adds half of y·deltaTime·24 to
    /// the momentum.
    /// </summary>
    private float f_momentumAmount = 20f;
    private List<WXMes> List_WXMessage = new List<WXMes>();
    private float f_add;
    /// <summary>
    /// Index of the newest frame in List_WXMessage, set after every CreateMesseage, including
    /// prepends.
    /// </summary>
    private int lastIndex;

    public Transform UpPoint;
    public Transform DownPoint;
    public Transform InternalDownPoint;
    public Transform InternalUpPoint;
    public Transform BottomBasePoint;
    //是否能被拖曳 本身一直被拖曳
    public bool bIsDragObj;

    //是否有前談可下載
    private bool b_load = false;

    //反彈
    private bool b_isRebound = false;
    /// <summary>
    /// Signed distance the rebound travels: the offset that brings UpPoint to the top anchor, or
    /// DownPoint to the bottom anchor.
    /// </summary>
    private float f_reboundPos;
    private float f_reboundOriPos;
    private float f_reboundUPOriPos;
    private float f_reboundDPOriPos;
    private float f_reboundTimer = 0;

    //最近一次的內容載入偏移位置
    private bool b_loadMove = false;
    //是否在載入前傳
    private bool b_isLoading = false;
    private float f_loadMoveTimer = 0;
    private float f_loadMoveOriPos;
    private float f_loadMoveTarPos;

    /// <summary>
    /// Overscroll allowance: MoveWithLerp lets the edge points go this far past their anchors
    /// before stopping.
    /// </summary>
    private float f_offset = 40f;
    /// <summary>
    /// Vertical gap placed after a type 0 frame, and between a type 1 frame and a following type 0
    /// frame.
    /// </summary>
    private const int i_DateGap = 120;
    /// <summary>
    /// Vertical gap between two consecutive type 1 frames.
    /// </summary>
    private const int i_MesGap = 185;
    /// <summary>
    /// Height below a frame's origin counted as its bottom edge, used for the lower bound and the
    /// auto-scroll test.
    /// </summary>
    private const float f_MesFrameHeight = 85;

    /// <summary>
    /// Bottom margin kept under the newest frame when auto-scrolling; chosen from the screen height
    /// in Start.
    /// </summary>
    private int i_DisBottom = 0;

    private Texture WomanHeandSprite;
    /// <summary>
    /// Index into mWxData of the newest record not yet shown; -1 once every record is on screen.
    /// </summary>
    private int i_history = -1;
    /// <summary>
    /// Parsed contents of the JSON file most recently fetched by LoadJson.
    /// </summary>
    private JsonData jsonMesContents;
    //主播(誰)對話的編號為多少
    private byte byChatCount = 0;
    /// <summary>
    /// Saved chat records, oldest first; each one holds a day, path, chat number, chosen option and
    /// timestamp.
    /// </summary>
    private List<WX_Data> mWxData;
    //一天有幾筆對話
    private byte by_dayChatCount = 0;

    #region 怪怪變數
    
    private Texture PlayerHeadSprite;
    //是否正準備傳送
    public bool bIsSendMes;
    private System.Random rand;
    /// <summary>
    /// Prefabs loaded from Resources on first use by CreateMesseage, then reused for every later
    /// clone.
    /// </summary>
    private GameObject RMyMes;
    private GameObject RFM;
    private GameObject RFVM;
    private GameObject FDT;
    #endregion

    IEnumerator Start()
    {
		_instance = this;
        // Seeded from the clock ticks; exposed through TheRand.
        rand = new System.Random((int)System.DateTime.Now.Ticks);
        // Screens shorter than 1080 pixels keep a 90-pixel margin under the newest frame; taller
        // ones keep 500.
        if (Screen.height < 1080)
        {
            i_DisBottom = 90;
        }
        else
        {
            i_DisBottom = 500;
        }
        halfHeight = Screen.height / 2;
		string path = string.Format("girl{0}_zp_{1}", GameMain.m_GirlBinaryData.GirlId, GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Head);
        bool isload = false;
        // The load callback sets isload, and the loop below yields one frame at a time until it
        // has fired.
        UIResourceLoadMgr.LoadAsset_Texture(path, (object o) => { isload = true; WomanHeandSprite = o as Texture; }, null);
        while (!isload)
        {
            yield return null;
        }
        // The history must be laid out before WantSayContent runs, because both load into
        // jsonMesContents and the history reads it first.
        yield return StartCoroutine(InitHistroyMes());
        yield return StartCoroutine(WantSayContent());
        MicroChatTwoPanel.Instance.Open();
    }

    // Update is called once per frame
    void Update()
    {
        // A new press stops any glide left over from the previous drag.
        if (Input.GetMouseButtonDown(0))
        {
            mMomentum = Vector2.zero;
        }
        // Both animations run before the momentum check, so they keep advancing while momentum is
        // zero.
        Rebound();
        LoadMove();
        if (Mathf.Abs(mMomentum.y) < 0.00001f)
        {
            return;
        }
        if (!bIsDragObj)
        {
            // While the finger is still dragging, momentum keeps building and decaying but does
            // not move the content.
            MoveWithLerp(mMomentum.y);
        }
        SpringDampen(ref mMomentum, 10f, RealTime.deltaTime);
        // Once the glide has nearly stopped, momentum is zeroed so the edge check in
        // PointerUpReBound can fire.
        if (Mathf.Abs(mMomentum.y) < 0.1f && !bIsDragObj)
        {
            mMomentum = Vector2.zero;
            PointerUpReBound();
        }
    }

    public void ComputeMomentum(float y)
    {
        float x = 0;
        // For example y = 100 at deltaTime 0.016 gives x = 1.6; the offset times 24 is 38.4, and
        // lerping halfway adds 19.2 to the momentum.
        x += y * Time.deltaTime * 1f;
        offset = new Vector2(0, x);
        mMomentum = Vector2.Lerp(mMomentum, mMomentum + offset * (1.2f * f_momentumAmount), 0.5f);       
    }

    /// <summary>
    /// 彈簧阻尼
    /// </summary>
    public Vector2 SpringDampen(ref Vector2 velocity, float strength, float deltaTime)
    {
        // Caps the step at one second, so the power below runs at most 1000 one-millisecond steps.
        if (deltaTime > 1f) deltaTime = 1f;
        // Decay is applied once per elapsed millisecond: strength 10 gives 0.99 per ms, so a 16 ms
        // frame keeps 0.99^16, about 85% of the velocity.
        float dampeningFactor = 1f - strength * 0.001f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float totalDampening = Mathf.Pow(dampeningFactor, ms);
        // The distance covered is the integral of the decaying velocity over the step, scaled by
        // 0.06 on return.
        Vector2 movement = velocity * ((totalDampening - 1f) / Mathf.Log(dampeningFactor));
        velocity = velocity * totalDampening;
        return movement * 0.06f;
    }

    /// <summary>
    /// 使用lerp平滑移動
    /// </summary>
    public void MoveWithLerp(float y)
    {
        // f_add is the amount actually applied; the branches below only shrink it to stop at the
        // allowed edge.
        f_add = y;
        if (y > 0)
        {
            // Moving up with the bottom already at or past the anchor plus f_offset stops the
            // glide and rebounds the bottom into place.
            if (DownPoint.localPosition.y >= MicroChatTwoPanel.Instance.DownAnchorPointTrans.localPosition.y + f_offset)
            {
                y = 0;
                mMomentum = Vector2.zero;
                ComputeReboundDis(1);
                return;
            }
            else if (DownPoint.localPosition.y + y > MicroChatTwoPanel.Instance.DownAnchorPointTrans.localPosition.y + f_offset)
            {
                // Clamps the step to the space left: DownPoint at 20 with the anchor at 0 allows
                // 40, so a step of 30 becomes 20.
                f_add = Mathf.Abs(DownPoint.localPosition.y - (MicroChatTwoPanel.Instance.DownAnchorPointTrans.localPosition.y + f_offset));
            }
        }
        else if (y < 0)
        {
            // Overscrolling the top while older records remain starts the slide that loads the
            // previous day instead of a rebound.
            if (UpPoint.localPosition.y <= MicroChatTwoPanel.Instance.TopAnchorPointTrans.localPosition.y - f_offset && b_load)
            {
                y = 0;
                StartLoadMove();
                mMomentum = Vector2.zero;
            }
            else if (UpPoint.localPosition.y <= MicroChatTwoPanel.Instance.TopAnchorPointTrans.localPosition.y - f_offset)
            {
                y = 0;
                mMomentum = Vector2.zero;                                
                ComputeReboundDis(0);
                return;
            }
            if (UpPoint.localPosition.y + y < MicroChatTwoPanel.Instance.TopAnchorPointTrans.localPosition.y - f_offset)
            {
                // Clamps the downward step: anchor 300 gives a limit of 260, so with UpPoint at
                // 270 a step of -20 becomes -10.
                f_add = MicroChatTwoPanel.Instance.TopAnchorPointTrans.localPosition.y - f_offset - UpPoint.localPosition.y;
            }
        }
        // The content and both edge points move together, so the bound checks stay in step with
        // the frames.
        _contentTrans.localPosition += new Vector3(0, f_add, 0);
        UpPoint.localPosition += new Vector3(0, f_add, 0);
        DownPoint.localPosition += new Vector3(0, f_add, 0);
    }

    /// <summary>
    /// 建立訊息
    /// </summary>
    /// <param name="who">誰的</param>
    /// <param name="type">訊息類型</param>
    /// <param name="headSprite">頭像圖片</param>
    /// <param name="content">訊息內容</param>
    /// <param name="voice">語音檔名稱</param>
    /// <param name="voiceLength">語音秒數</param>
    GameObject CreateMesseage(byte who, byte type, Texture headSprite, string content, string voice, float voiceLength, uint timeStamep, ref GameObject clone, bool insert, string name)
    {
        // who selects the prefab: 0 is the player frame, 1 the girl frame (type 1 text, type 2
        // voice), 2 the timestamp frame. Other who/type pairs instantiate nothing and leave clone
        // as the caller passed it.
        if (who == 0)
        {
            if (RMyMes == null)
            {
                RMyMes = Resources.Load("MicroChat/MyMes") as GameObject;
                clone = Instantiate(RMyMes) as GameObject;
            }
            else
            {
                clone = Instantiate(RMyMes) as GameObject;
            }
        }
        else if (who == 1)
        {
            if (type == 1)
            {
                if (RFM == null)
                {
                    RFM = Resources.Load("MicroChat/FriendMes") as GameObject;
                    clone = Instantiate(RFM) as GameObject;
                }
                else
                {
                    clone = Instantiate(RFM) as GameObject;
                }
            }
            else if (type == 2)
            {
                if (RFVM == null)
                {
                    RFVM = Resources.Load("MicroChat/FriendVoidMes") as GameObject;
                    clone = Instantiate(RFVM) as GameObject;
                }
                else
                {
                    clone = Instantiate(RFVM) as GameObject;
                }
            }          
        }
        else if (who == 2)
        {
            if (FDT == null)
            {
                FDT = Resources.Load("MicroChat/DateTime") as GameObject;
                clone = Instantiate(FDT) as GameObject;
            }
            else
            {
                clone = Instantiate(FDT) as GameObject;
            }
        }
        // Each clone starts at the content origin; InitGrid, InsertPos or CreateNewMessage
        // positions it afterwards.
        clone.transform.SetParent(_contentTrans);
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = Vector3.zero;
        // Appending is for newer messages; inserting at index 0 is for older history. In both
        // cases lastIndex ends up at the newest frame.
        if (!insert)
        {
            List_WXMessage.Add(clone.GetComponent<WXMes>());
            lastIndex = List_WXMessage.Count - 1;
            List_WXMessage[lastIndex].SetFrame(type, headSprite, name, content, voice, voiceLength, timeStamep);
        }
        else
        {
            List_WXMessage.Insert(0, clone.GetComponent<WXMes>());
            lastIndex = List_WXMessage.Count - 1;
            List_WXMessage[0].SetFrame(type, headSprite, name, content, voice, voiceLength, timeStamep);
        }
        // Every frame created, including each one rebuilt from history, plays the chat effect
        // sound.
        MainAudioSources.Instance.PlayEffectSound(eButtons.weixin);
        return clone;
    }

    /// <summary>
    /// 初始化對話
    /// </summary>
    public IEnumerator InitHistroyMes()
    {
        // The flag stays raised while the history is being built and is lowered on every exit path
        // below.
        MicroChatTwoPanel.Instance.bIsWXInit = true;
        _contentTrans.localPosition =Vector3.zero;
        string path = string.Empty;
        bool isload = false;

        path = string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head);
        UIResourceLoadMgr.LoadAsset_Texture(path, (object o) => { isload = true; PlayerHeadSprite = o as Texture; }, null);
        while (!isload)
        {
            yield return null;
        }
        // With no records, nothing is laid out and b_load stays false, so no earlier loading can
        // be triggered.
        mWxData = GameMain.m_GirlBinaryData.Girl1_wxlist;
        //WX 沒資料
        if (mWxData.Count == 0)
        {
            MicroChatTwoPanel.Instance.bIsWXInit = false;
            yield break;
        }
        i_history = GameMain.m_GirlBinaryData.Girl1_wxlist.Count - 1;
        
        // Only the newest record's day and path select the JSON file; every record of that day
        // indexes into it.
        yield return StartCoroutine(LoadJson(mWxData[i_history].day, mWxData[i_history].path));

        List<sbyte> list_num = new List<sbyte>();
        byChatCount = 0;
        //從最後一個遞減回來
        for (int i = GameMain.m_GirlBinaryData.Girl1_wxlist.Count - 1; i >= 0; i--)
        {            
            //最後一個訊息的日期與往回的局數當天的日期相同時繼續
            if (GameMain.m_GirlBinaryData.Girl1_wxlist[GameMain.m_GirlBinaryData.Girl1_wxlist.Count - 1].day == GameMain.m_GirlBinaryData.Girl1_wxlist[i].day)
            {
                ++byChatCount;
                //陣列是第幾局
                list_num.Insert(0, (sbyte)(GameMain.m_GirlBinaryData.Girl1_wxlist[i].chat - 1));
            }
            else
            {
                break;
            }
        }
        int witch = 0;
        int theChoos = 0;
        lastIndex = 0;

        GameObject timeClone = null;
        // The day's date frame comes first and uses the timestamp of that day's earliest record,
        // index i_history-(byChatCount-1), which is 2 in the example above.
        CreateMesseage(2, 3, null, string.Empty, string.Empty, 0, mWxData[i_history - (byChatCount - 1)].timestamp, ref timeClone, false, string.Empty);
        InitGrid();
        for (int i = 0; i < byChatCount; ++i)
        {
            GameObject girlClone = null;
            GameObject myesClone = null;
            witch = (i_history - (byChatCount - 1)) + i;//对话开始的序号
            theChoos = mWxData[witch].choose;
            // 路線100以上是結局指定路線
            if(theChoos>99)
            {
                CreateMesseage(0, 1, PlayerHeadSprite, jsonMesContents[list_num[i]]["send"][theChoos - 100].ToString(), string.Empty, 0, 0, ref myesClone, false, GameMain.m_RoleData.Name);
            }
            else
            {
                CreateMesseage(0, 1, PlayerHeadSprite, jsonMesContents[list_num[i]]["send"][theChoos].ToString(), string.Empty, 0, 0, ref myesClone, false, GameMain.m_RoleData.Name);
            }
            InitGrid();
            // When a reply is still being waited for, the newest exchange shows only the player's
            // line and its choice is handed to the message frame.
            if (TimeCount.Instance.IsWaitRecive && theChoos < 99 && (i == byChatCount - 1))
            {
                MicroChatTwoPanel.Instance.MesFrameScript.SetNowWitch((byte)theChoos);
                break;
            }           
            if (theChoos < 99)
            {
                CreateMesseage(1, (byte)(int)jsonMesContents[list_num[i]]["type"][theChoos], WomanHeandSprite, jsonMesContents[list_num[i]]["recv"][theChoos].ToString(), jsonMesContents[list_num[i]]["recv"][theChoos].ToString(), 0, 0, ref girlClone, false, Commons.Instance.strGirleName);
            }
            InitGrid();
            // A next value of -1 on the day's first exchange sets the girl's progress to -1.
            if(i == 0 && (short)(int)jsonMesContents[list_num[i]]["next"][theChoos > 99 ? theChoos - 100 : theChoos] == -1)
            {
                GameMain.m_GirlBinaryData.Girl_Progress = (sbyte)(-1);
            }            
        }
        // Moves the cursor to the previous day's last record, for example 4-3 = 1, or below zero
        // when none remain.
        i_history -= byChatCount;
        if (List_WXMessage.Count == 0)
        {
            MicroChatTwoPanel.Instance.bIsWXInit = false;
            yield break;
        }
        // If the newest frame's bottom falls below the screen bottom plus the margin, the content
        // is raised. With halfHeight 450, margin 90 and the frame at -600: -685 <= -360, so the
        // content rises 600+85-450+90 = 325 and the bottom lands at -360.
        if (List_WXMessage[lastIndex].transform.localPosition.y - f_MesFrameHeight <= halfHeight * -1 + i_DisBottom)
        {
            float total = Mathf.Abs(List_WXMessage[lastIndex].transform.localPosition.y) + f_MesFrameHeight - halfHeight;
            total += i_DisBottom;
            _contentTrans.localPosition += new Vector3(0, total, 0);
        }
        // Number of top-level entries in the day's JSON file, exposed as GetDayChatCount.
        by_dayChatCount = (byte)jsonMesContents.Count;
        UpDownPointPos();
        if(i_history >= 0)
        {
            b_load = true;
        }
        MicroChatTwoPanel.Instance.bIsWXInit = false;
    }
    /// <summary>
    /// 格線
    /// </summary>
    void InitGrid()
    {
        // 本身就是第一個 不計算位置
        if (lastIndex == 0)
        {
            // The first frame is placed 5 world units below the top anchor, whatever its type.
            if (List_WXMessage[0].GetFrameType() == 0)
            {   
                List_WXMessage[0].transform.position = new Vector3(List_WXMessage[0].transform.position.x, MicroChatTwoPanel.Instance.TopAnchorPointTrans.position.y - 5.0f, List_WXMessage[0].transform.position.z);
            }
            else
            {                
                List_WXMessage[0].transform.position = new Vector3(List_WXMessage[0].transform.position.x, MicroChatTwoPanel.Instance.TopAnchorPointTrans.position.y - 5.0f, List_WXMessage[0].transform.position.z);
            }
            return;
        }
        else if (List_WXMessage.Count > 0)
        {
            // Each new frame starts at its predecessor's height and steps down by a gap chosen
            // from the two frame types; combinations not handled below get no gap.
            List_WXMessage[lastIndex].transform.localPosition = new Vector3(0, List_WXMessage[lastIndex - 1].transform.localPosition.y, 0);
            //如果上一個是文字
            if (List_WXMessage[lastIndex - 1].GetFrameType() == 0)
            {
                //不管此次是 文字 或 日期
                List_WXMessage[lastIndex].transform.localPosition -= new Vector3(0, i_DateGap, 0);
            }
            //如果上一個是日期
            else if (List_WXMessage[lastIndex - 1].GetFrameType() == 1)
            {
                //如果此次是 文字 或 語音
                if (List_WXMessage[lastIndex].GetFrameType() == 0)
                {
                    List_WXMessage[lastIndex].transform.localPosition -= new Vector3(0, i_DateGap, 0);
                }//如果此次是 日期
                else if (List_WXMessage[lastIndex].GetFrameType() == 1)
                {
                    // Two type 1 frames in a row: a predecessor at -200 puts this one at -385.
                    List_WXMessage[lastIndex].transform.localPosition -= new Vector3(0, i_MesGap, 0);
                }
            }
        }
    }

    /// <summary>
    /// 手指離開時反彈
    /// </summary>
    public void PointerUpReBound()
    {
        // Runs only once momentum is zero; if both edges are out of place, the second request is
        // dropped because the first has already set b_isRebound.
        if (DownPoint.localPosition.y > MicroChatTwoPanel.Instance.DownAnchorPointTrans.localPosition.y && mMomentum == Vector2.zero )
        {
            ComputeReboundDis(1);
        }
        if (UpPoint.localPosition.y < MicroChatTwoPanel.Instance.TopAnchorPointTrans.localPosition.y && mMomentum == Vector2.zero)
        {
            ComputeReboundDis(0);
        }
    }

    /// <summary>
    /// 計算反彈距離
    /// </summary>
    void ComputeReboundDis(byte ud)
    {
        //拖曳速度未歸零
        //載入中
        if (bIsDragObj || b_isRebound || b_isLoading)
        {
            return;
        }
        b_isRebound = true;
        if (ud == 0)
        {
            f_reboundPos = MicroChatTwoPanel.Instance.TopAnchorPointTrans.localPosition.y - UpPoint.localPosition.y;
            // A top rebound is cancelled while the load slide is running, since that slide already
            // moves the top edge.
            if (IsLoading())
            {
                b_isRebound = false;
            }
        }
        else if (ud == 1)
        {
            f_reboundPos = MicroChatTwoPanel.Instance.DownAnchorPointTrans.localPosition.y - DownPoint.localPosition.y;
        }
        // Start positions are recorded so Rebound can lerp all three transforms by the same
        // distance.
        f_reboundOriPos = _contentTrans.localPosition.y;
        f_reboundUPOriPos = UpPoint.localPosition.y;
        f_reboundDPOriPos = DownPoint.localPosition.y;
        f_reboundTimer = 0;
    }

    /// <summary>
    /// 反彈
    /// </summary>
    void Rebound()
    {
        if (b_isRebound)
        {
            // Four times the frame time makes the rebound last about a quarter of a second; Lerp
            // clamps the factor at 1.
            f_reboundTimer += Time.deltaTime*4;
            _contentTrans.localPosition = new Vector3(0, Mathf.Lerp(f_reboundOriPos, f_reboundOriPos + f_reboundPos, f_reboundTimer), 0);
            UpPoint.localPosition = new Vector3(0, Mathf.Lerp(f_reboundUPOriPos, f_reboundUPOriPos + f_reboundPos, f_reboundTimer), 0);
            DownPoint.localPosition = new Vector3(0, Mathf.Lerp(f_reboundDPOriPos, f_reboundDPOriPos + f_reboundPos, f_reboundTimer), 0);
            if (f_reboundTimer >= 1)
            {
                b_isRebound = false;
                // Snaps the edge points back onto the markers set by UpDownPointPos.
                UpDownPointReMatch();
            }
        }
    }

    /// <summary>
    /// 開始過渡到前情對話
    /// </summary>
    void StartLoadMove()
    {
        b_loadMove = true;
        b_isLoading = true;
        b_isRebound = false;
        // Clearing b_load stops MoveWithLerp from starting another slide until the load finishes.
        b_load = false;
        f_loadMoveOriPos = _contentTrans.localPosition.y;
        // Target is the offset that brings UpPoint up to the top anchor; only the content moves,
        // and UpDownPointPos re-places the edge points after loading.
        f_loadMoveTarPos = _contentTrans.localPosition.y + (MicroChatTwoPanel.Instance.TopAnchorPointTrans.localPosition.y - UpPoint.localPosition.y);
        f_loadMoveTimer = 0;
    }

    /// <summary>
    /// 過渡動畫
    /// </summary>
    void LoadMove()
    {
        if (b_loadMove)
        {
            // Ten times the frame time makes the slide last about a tenth of a second.
            f_loadMoveTimer += Time.deltaTime * 10;
            _contentTrans.localPosition = new Vector3(0, Mathf.Lerp(f_loadMoveOriPos, f_loadMoveTarPos, f_loadMoveTimer), 0);
            if (f_loadMoveTimer >= 1)
            {
                // StartCoroutine runs the loader up to its first yield right away, so it still
                // sees b_loadMove as true; clearing the flag before this call would make it do
                // nothing.
                StartCoroutine(LoadOtherMessage());
                b_loadMove = false;
            }
        }
    }

    /// <summary>
    /// 讀取前情對話
    /// </summary>
    /// <returns>The other message.</returns>
    private IEnumerator LoadOtherMessage()
    {
        if (b_loadMove)
        {
            if (mWxData.Count == 0)
            {
                yield break;
            }
            List<sbyte> list_num = new List<sbyte>();
            byChatCount = 0;
            //倒退回來；i_history為當前取用的微聊陣列
            for (int i = i_history; i >= 0; --i)
            {
                //如果i_history為當天的進度才繼續
                if (GameMain.m_GirlBinaryData.Girl1_wxlist[i_history].day == GameMain.m_GirlBinaryData.Girl1_wxlist[i].day)
                {
                    ++byChatCount;
                    //紀錄 對話第幾局
                    list_num.Add((sbyte)(GameMain.m_GirlBinaryData.Girl1_wxlist[i].chat - 1));
                }
                else
                {
                    break;
                }
            }
            yield return StartCoroutine(LoadJson(mWxData[i_history].day,mWxData[i_history].path));
            int theChoos = 0;
            for (int i = 0; i < byChatCount; ++i)
            {
                GameObject girlClone = null;
                GameObject mesClone = null;
                // Each pass reads the cursor's own record and then decrements the cursor, so
                // choices follow list_num record by record.
                theChoos = mWxData[i_history].choose;
                if (theChoos < 99)
                {
                    CreateMesseage(1, (byte)(int)jsonMesContents[list_num[i]]["type"][theChoos], WomanHeandSprite, jsonMesContents[list_num[i]]["recv"][theChoos].ToString(), jsonMesContents[list_num[i]]["recv"][theChoos].ToString(), 0, 0, ref girlClone, true, Commons.Instance.strGirleName);
                    // The reply is inserted first and the player's line above it, which keeps each
                    // exchange in order.
                    InsertPos();
                }
                CreateMesseage(0, 1, PlayerHeadSprite, jsonMesContents[list_num[i]]["send"][theChoos > 99 ? theChoos - 100 : theChoos].ToString(), string.Empty, 0, 0, ref mesClone, true, GameMain.m_RoleData.Name);
                InsertPos();
                i_history--;      
            }
            GameObject timeClone = null;
            // The loop has moved the cursor one past the day's earliest record, so i_history+1 is
            // that record and supplies the date frame's timestamp.
            CreateMesseage(2, 3, null, string.Empty, string.Empty, 0, mWxData[i_history+1].timestamp, ref timeClone, true, string.Empty);
            InsertPos();
            UpDownPointPos();
            b_isLoading = false;
            // Loading is re-armed only if records older than this day remain.
            if(i_history >= 0)
            {
                b_load = true;
            }
        }
    }
    /// <summary>
    /// 插入前情訊息時的位置交換
    /// </summary>
    void InsertPos()
    {
        // The new frame at index 0 is placed above its successor by the same gaps InitGrid uses
        // going down.
        List_WXMessage[0].transform.localPosition = new Vector3(0, List_WXMessage[1].transform.localPosition.y, 0);
        if (List_WXMessage[1].GetFrameType() == 0)
        {
            List_WXMessage[0].transform.localPosition += new Vector3(0, i_DateGap, 0);
        }
        //如果上一個是日期
        else if (List_WXMessage[1].GetFrameType() == 1)
        {
            //如果此次是 文字 或 語音
            if (List_WXMessage[0].GetFrameType() == 0)
            {
                List_WXMessage[0].transform.localPosition += new Vector3(0, i_DateGap, 0);
            }//如果此次是 日期
            else if (List_WXMessage[0].GetFrameType() == 1)
            {
                List_WXMessage[0].transform.localPosition += new Vector3(0, i_MesGap, 0);
            }
        }
    }

    /// <summary>
    /// 建立我的訊息
    /// </summary>
    /// <param name="who">Who.</param>
    /// <param name="type">Type.</param>
    /// <param name="headSprite">Head sprite.</param>
    /// <param name="content">Content.</param>
    /// <param name="voice">Voice.</param>
    /// <param name="voiceLength">Voice length.</param>
    public void CreateNewMessage(byte who, byte type, Texture headSprite, string content, string voice, float voiceLength,string name)
    {
        GameObject clone = null;
        CreateMesseage(who, type, headSprite, content, voice, voiceLength, 0, ref clone, false, name);
        if (lastIndex == 0)
        {
            // The first frame created here sits 15 world units below the top anchor, unlike the 5
            // used by InitGrid.
            List_WXMessage[0].transform.position = new Vector3(List_WXMessage[0].transform.position.x, MicroChatTwoPanel.Instance.TopAnchorPointTrans.position.y - 15.0f, List_WXMessage[0].transform.position.z);
        }
        else if (List_WXMessage.Count > 0)
        {
            
            List_WXMessage[lastIndex].transform.localPosition = new Vector3(0, List_WXMessage[lastIndex - 1].transform.localPosition.y, 0);
            //如果上一個是對話框
            if (List_WXMessage[lastIndex - 1].GetFrameType() == 0)
            {
                //不管此次是 對話框 或 日期
                List_WXMessage[lastIndex].transform.localPosition -= new Vector3(0, i_DateGap, 0);
            }
            //如果上一個是日期
            else if (List_WXMessage[lastIndex - 1].GetFrameType() == 1)
            {
                //如果此次是 文字 或 語音
                if (List_WXMessage[lastIndex].GetFrameType() == 0)
                {
                    List_WXMessage[lastIndex].transform.localPosition -= new Vector3(0, i_DateGap, 0);
                }//如果此次是 日期
                else if (List_WXMessage[lastIndex].GetFrameType() == 1)
                {
                    List_WXMessage[lastIndex].transform.localPosition -= new Vector3(0, i_MesGap, 0);
                }
            }
        }
        if (List_WXMessage[lastIndex].transform.localPosition.y - f_MesFrameHeight <= halfHeight * -1 + i_DisBottom)
        {
            float total = Mathf.Abs(List_WXMessage[lastIndex].transform.localPosition.y) + f_MesFrameHeight - halfHeight;
            total += i_DisBottom;
            // Unlike InitHistroyMes, this assigns instead of adding, so the content's y becomes
            // exactly total.
            _contentTrans.localPosition = new Vector3(0, total, 0);
        }
        if (List_WXMessage.Count > 0)
        {
            UpDownPointPos();
        }

    }


    /// <summary>
    /// 是否載入中
    /// </summary>
    /// <returns></returns>
    public bool IsLoading()
    {
        // True from the start of the slide until LoadOtherMessage has finished inserting frames.
        if (b_isLoading || b_loadMove)
        {
            return true;
        }
        return false;
    }

    private IEnumerator LoadJson(ushort day,string path)
    {
        // The assets path comes from ManagerScript, so loading waits until its instance exists.
        while (ManagerScript.Instance == null)
        {
            yield return null;
        }
        string listName = string.Empty;
        // For example girl 3, day 5 and path "a" read wx_3_5_a.json from the textfiles_wx folder.
        listName = string.Format("wx_{0}_{1}_{2}",GameMain.m_GirlBinaryData.GirlId, day, path);
        string Path = string.Format("{0}{1}{2}{3}",ManagerScript.Instance.AssetsPath, "textfiles_wx/", listName ,".json");
        WWW WXChat = new WWW(Path);
        yield return WXChat;
        // Overwrites the previous contents, so any JSON an earlier caller relied on is replaced
        // here.
        jsonMesContents = JsonMapper.ToObject(WXChat.text);
        WXChat.Dispose();
    }

    /// <summary>
    /// 載入前情日期對話欄
    /// </summary>
    public IEnumerator WantSayContent()
    {
        if (mWxData.Count != 0)
        {
            // With progress 0 or 1 the next day's file is loaded; otherwise the last recorded
            // day's file is loaded again. With no records, the day comes from the girl's info.
            if (GameMain.m_GirlBinaryData.Girl_Progress == 0 || GameMain.m_GirlBinaryData.Girl_Progress == 1)
            {
                yield return StartCoroutine(LoadJson((ushort)(mWxData[mWxData.Count - 1].day + 1), GameMain.m_GirlBinaryData.Girl_Path));

            }
            else
            {                
                yield return StartCoroutine(LoadJson(mWxData[mWxData.Count - 1].day, GameMain.m_GirlBinaryData.Girl_Path));
            }
        }   
        else
        {
            yield return StartCoroutine(LoadJson(GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day, GameMain.m_GirlBinaryData.Girl_Path));
        }
        // A file with no entries sets the girl's progress to -1 before the data is handed on.
        if(jsonMesContents.Count == 0)
        {
            GameMain.m_GirlBinaryData.Girl_Progress = -1;
        }
        MicroChatTwoPanel.Instance.MesFrameScript.WantSayContent(jsonMesContents);
        yield return null;
    }

    /// <summary>
    /// 設定上下點的座標
    /// </summary>
    private void UpDownPointPos()
    {
        // The top marker sits 60 above the first frame if it is type 0, otherwise 85; the bottom
        // marker sits 85 below the newest frame. The list must not be empty.
        if (List_WXMessage[0].GetFrameType() == 0)
        {
            InternalUpPoint.localPosition = new Vector3(0, List_WXMessage[0].transform.localPosition.y + 60, 0);
        }else
        {
            InternalUpPoint.localPosition = new Vector3(0, List_WXMessage[0].transform.localPosition.y + f_MesFrameHeight, 0);
        }
        // The edge points copy the markers in world space; Rebound and UpDownPointReMatch return
        // them here.
        UpPoint.position = InternalUpPoint.position;
        InternalDownPoint.localPosition = new Vector3(0, List_WXMessage[lastIndex].transform.localPosition.y - f_MesFrameHeight, 0);        
        DownPoint.position = InternalDownPoint.position;

    }

    /// <summary>
    /// 上下點回原本
    /// </summary>
    private void UpDownPointReMatch()
    {
        UpPoint.position = InternalUpPoint.position;
        DownPoint.position = InternalDownPoint.position;
    }

    /// <summary>
    /// 刪除微信聊天訊息
    /// </summary>
    public bool Clear()
    {
        // Refuses while older history is loading and returns false; otherwise it destroys every
        // frame and empties the list, leaving lastIndex and the history cursor as they are.
        if (b_isLoading)
        {
            return false;
        }
        for (int i = 0; i < List_WXMessage.Count; ++i)
        {
            Destroy(List_WXMessage[i].gameObject);
        }
        List_WXMessage.Clear();
        return true;
    }
    #region 封包訊息
    
    public void SetWomanHeadSprite(UnityEngine.Object obj)
    {
        // An object that is not a Texture leaves the head texture null.
        WomanHeandSprite = obj as Texture;
    }
    #endregion

    /// <summary>
    /// 底部基準點歸位
    /// </summary>
    public void CatchBottomPoint()
    {
        // Moves only the bottom edge point; the content and the top point stay where they are.
        DownPoint.position = BottomBasePoint.position;
    }

    //property
    #region 變數

    //訊息數量
    public int GetMessagesCount
    {
        get
        {
            return List_WXMessage.Count;
        }
    }

    //微聊歷史紀錄條數
    public int GetWXHistoryCount
    {
        get
        {
            // mWxData is assigned in InitHistroyMes and is null before that.
            return mWxData.Count;
        }
    }

    //當天已對話次數
    public byte GetDayChatCount
    {
        get
        {
            return by_dayChatCount;
        }
    }
    public Texture GetPlayerHead
    {
        get
        {
            return PlayerHeadSprite;
        }
    }
    public Texture GetWomanHead
    {
        get
        {
            return WomanHeandSprite;
        }
    }

    public System.Random TheRand
    {
        get
        {
            return rand;
        }
    }
    /// <summary>
    /// Set in Start and never cleared, so it is null until Start runs.
    /// </summary>
    private static WXDragPanel _instance;
    public static WXDragPanel Instance
    {
        get
        {
            return _instance;            
        }
    }
    #endregion
}
