/*
 * Drives scrolling comments over a playing movie. Start sets up four row heights and requests the
 * comments for the current video name. The reply fills dicMesOrder, keyed by movie second, and
 * then CreatWord is polled once a second. On each tick that reaches a new second, CreatWord either
 * seeds the first rows (InitCreateMessage) or refills rows flagged free in dicMesRow
 * (FragmentCreate). Spawned items come from the List_UnUseMes pool or a new prefab instance, and
 * the player's queued texts in listPlayerWord are used before server comments. SetWord must run
 * before Start so the request carries the video name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WordCanvas : MonoBehaviour
{
	public Canvas SelefCanvas;
    public InputField _inputField;
	public GameObject PlayObj;
	public GameObject MessagePrefab;
	public Transform ParentTrans;
	public GameObject SendObj;
	public GameObject InputObj;

	/// <summary>
	/// Read by CreatWord and by every WordMessage step; while false, nothing spawns and moving
	/// comments hold still. WordSwitchBtn flips it.
	/// </summary>
	[HideInInspector]
	public bool bOpenWord; //弹幕开关
	/// <summary>
	/// Set by WordSendBtn after a send and cleared by its 5-second timer.
	/// </summary>
	[HideInInspector]
	public bool bWaitRecan = false;//现在是否为等待时间
    /// <summary>
    /// Stays true until InitCreateMessage finds a bucket for the current second, so the first spawn
    /// goes through the two-to-four-row seeding.
    /// </summary>
    public bool bIsFirstCreate;
	private float[] arr_f_orPos; //每层子弹幕的基础高度
	/// <summary>
	/// Width estimate is 30 px per character, halved: 5 characters give 5*30/2 = 75.
	/// </summary>
	private int i_lengthHalf; //每个弹幕长度的一半
	private int i_screenWidHalf; //屏幕的一半宽
	private GameObject Clone;
	private string str_mesContent;
	private const byte by_FragTime = 3; //片段模式取刷新时间间隔
	/// <summary>
	/// Key of the current second in dicMesOrder; every spawn method reads its bucket through this.
	/// </summary>
	private short sh_FragTimeMark; //每几秒进行一次弹幕生成
	private System.Random rand;
	private float f_Speed; //部分speed运算
	/// <summary>
	/// Speed is 3 + 0.4 * content length, in units per WordMessage step: 10 characters give 7.
	/// </summary>
	private const float by_perSpeed = 0.4f; //会根据子弹幕长度而增加Speed值　
	private const float by_baseSpeed = 3; //最低的弹幕speed值　
	private float f_MoveTime; //计算弹幕的移动时间
	private float f_posX;
	private string str_nowVideoName; //返回2016MMdd类似的视频名称

    /// <summary>
    /// Idle WordMessage items kept for reuse; spawning takes index 0 before instantiating a new
    /// prefab.
    /// </summary>
    public List<WordMessage> List_UnUseMes = new List<WordMessage>();//还没用的弹幕
    public List<WordMessage> List_UseMes = new List<WordMessage>(); //已使用的弹幕  

    private string token = "YOUR_SIGN_TOKEN";
    /// <summary>
    /// Buckets shrink as comments are spawned, and the previous second's bucket is dropped when new
    /// data is added.
    /// </summary>
    public Dictionary<short, List<MessStu>> dicMesOrder = new Dictionary<short, List<MessStu>>();//key为之前那个时间点，value为需要发射的弹幕

    /// <summary>
    /// True means the row may take a new comment. WordMessage sets it when its comment has moved
    /// far enough; every spawn sets it back to false.
    /// </summary>
    public Dictionary<byte, bool> dicMesRow = new Dictionary<byte, bool>();//键值为层数，value为是否已发送过弹幕

    /// <summary>
    /// Queue of the player's own texts, consumed from index 0 before any server comment.
    /// </summary>
    public List<string> listPlayerWord = new List<string>(); //自己发送的弹幕

    private short sh_lastFragTimeMark;//记录已经过的时间fragtime，即value
    private short sh_nextFragTimeMark;//用于检测下个时间点：
    private bool b_isPuase = false;

    /// <summary>
    /// Assigned in Start; other scripts read Instance and get null before that.
    /// </summary>
    private static WordCanvas _instance;
    public static WordCanvas Instance
    {
    	get
    	{
    		return _instance;
    	}
    }

    #region Mono
    void Start()
    {
        bIsFirstCreate = true;
    	_instance = this;
    	bOpenWord = true;
        // Captured once with integer division, so later screen size changes are not seen.
        i_screenWidHalf = Screen.width/2; //计算屏幕宽度一半

        // Gives four rows at y = -100, -150, -200 and -250 in ParentTrans space; the layer byte
        // indexes this array.
        arr_f_orPos = new float[4]; //计算弹幕所在高度
    	for (int j = 0; j < arr_f_orPos.Length; j++)
    	{
    		arr_f_orPos[j] = -100 - j * 50;
    	}
    	rand = new System.Random((int)System.DateTime.Now.Ticks);
        GetWordsData();
    }
    #endregion
    #region MyMethod
    /// <summary>
    /// GET on webServerIp + "barrage/" + video name + "?sign=" + signature, with the reply handled
    /// by GetWordsDataCallFun.
    /// </summary>
    private void GetWordsData()
    {
        StartCoroutine(RequestHttp.Get(CurrentBundleVersion.webServerIp + "barrage/" + str_nowVideoName + "?sign=" + Util.CreatSign(), GetWordsDataCallFun));
    }

    /// <summary>
    /// t is the timestamp followed by the uid; the result is the md5 of token + t with the plain t
    /// appended after the hash.
    /// </summary>
    public string CreatSign()
    {
        string t = Util.GetTimeStamp().ToString() + GameMain.m_RoleData.Uid.ToString();
        return Util.md5(token + t) + t;
    }

    /// <summary>
    /// Expects "data" to be an object that maps second strings to arrays of items with a "content"
    /// field. If "data" is an array, the method returns before CreatWord is scheduled, so nothing
    /// scrolls.
    /// </summary>
    private void GetWordsDataCallFun(string data)
    {
        LitJson.JsonData jddd = LitJson.JsonMapper.ToObject(data);
        jddd = jddd["data"];

        if (jddd.IsArray)
            return;
        
        IDictionary dic = (IDictionary)jddd;
        foreach (string key in dic.Keys)
        {
            LitJson.JsonData jd = jddd[key];
            List<MessStu> messList = new List<MessStu>();
            for (int i = 0; i < jd.Count; i++)
            {
                MessStu ms =new MessStu();
                ms.content = jd[i]["content"].ToString();
                ms.good = 0;
                messList.Add(ms);
            }
            
            if (messList.Count != 0)
            {
                // Drops the previous second's bucket before each new bucket is added.
                if (dicMesOrder.ContainsKey(sh_lastFragTimeMark))
                {
                    dicMesOrder.Remove(sh_lastFragTimeMark);
                }
                short tempIntKey;
                // A key that fails to parse becomes 0. The ContainsKey check keeps the first list
                // stored for any second.
                short.TryParse(key, out tempIntKey);
                if (!dicMesOrder.ContainsKey(tempIntKey))
                {
                    dicMesOrder.Add(tempIntKey, messList);
                }
                    
            }
        }
        // The spawn check runs once a second, and only after the server data has arrived; it starts from the
        // movie's current second, which has already passed 0 by the time the data arrives.
        sh_nextFragTimeMark = (short)ManagerScript.Instance.m_PlayMovie.GetMovieTime();
        InvokeRepeating("CreatWord", 0f, 1f);
    }

    /// <summary>
    /// Each new second moves the marks: the old current becomes last, the current becomes the movie
    /// time cast to short, and next becomes current + 1. At time 12 the current is 12 and next is
    /// 13, and later ticks do nothing until the time reaches 13.
    /// </summary>
    private void CreatWord()
    {
        if (!Instance.bOpenWord || b_isPuase)
        {
            return;
        }
        //任然通过时间去获取弹幕，移除那些long飘
        if (ManagerScript.Instance.m_PlayMovie.GetMovieTime() >= sh_nextFragTimeMark)
        {
            sh_lastFragTimeMark = sh_FragTimeMark;
            sh_FragTimeMark = (short)ManagerScript.Instance.m_PlayMovie.GetMovieTime();
            sh_nextFragTimeMark = sh_FragTimeMark;
            sh_nextFragTimeMark++;
            // Seeding repeats every new second until a bucket exists for the current second.
            if (bIsFirstCreate)
            {
                InitCreateMessage();
            }
            else if (bOpenWord)
            {
                FragmentCreate();
            }
        }
    }
    /// <summary>
    /// Stored name is used in the fetch URL and in WordSendBtn's post.
    /// </summary>
    public void SetWord(string videoName)
    {
        str_nowVideoName = videoName;
    }

    /// <summary>
    /// Adds a bucket for second fm from plain strings and spawns at once, the same way CreatWord
    /// does. An empty list changes nothing, and an existing bucket for fm is kept.
    /// </summary>
    public void LoadMessage(List<string> listContent,short fm)
    {
    	List<MessStu> messList = new List<MessStu>();
    	for (int i = 0; i < listContent.Count; i++)
    	{
            MessStu ms = new MessStu();
    		ms.content = listContent[i];
            ms.good = 0;
    		messList.Add(ms);
    	}

        if (messList.Count == 0)
            return;
        if (dicMesOrder.ContainsKey(sh_lastFragTimeMark))
        {
            dicMesOrder.Remove(sh_lastFragTimeMark);
        }
    	if (!dicMesOrder.ContainsKey(fm))
    	{
    		dicMesOrder.Add(fm, messList);
    	}
        if (bIsFirstCreate)
        {  
            InitCreateMessage();
        }
        else if (bOpenWord)
        {
            FragmentCreate();
        }
            
    }

    /// <summary>
    /// Row count comes from the bucket size: fewer than 4 uses rows 0-1, 4 to 7 uses rows 0-2, and
    /// 8 or more uses rows 0-3. With 5 comments, three rows start.
    /// </summary>
    public void InitCreateMessage()
    {
        if (!dicMesOrder.ContainsKey(sh_FragTimeMark))
        {
            return;
        }
        bIsFirstCreate = false;
        if (dicMesOrder[sh_FragTimeMark].Count < 4)
        {
            for (int i = 0; i < 2; i++)
            {
            	FirstCreateMessage((byte)i);
            }
        }
        else if (dicMesOrder[sh_FragTimeMark].Count < 8)
        {
            for (int i = 0; i < 3; i++)
            {
                FirstCreateMessage((byte)i);
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                FirstCreateMessage((byte)i);
            }
        }
    }

    public void FirstCreateMessage(byte layer)
    {
        // On a missing or empty bucket the row is left unregistered, so FragmentCreate treats it
        // as free later.
        if (!dicMesOrder.ContainsKey(sh_FragTimeMark) || dicMesOrder[sh_FragTimeMark].Count == 0)
        {
            return;
        }

        // Registers the row as busy before spawning; the spawn methods also leave it false.
        if (!dicMesRow.ContainsKey(layer))
        {
            dicMesRow.Add(layer, false);
        }
        else
        {
            dicMesRow[layer] = false;
        }
        
        // A queued player text takes the row instead of a random server comment.
        if (Instance.listPlayerWord.Count == 0)
        {
            OriCreateMessage(dicMesOrder[sh_FragTimeMark][GetRandMes(sh_FragTimeMark)], layer);
            
        }
        else
        {
            OriCreateSendMessage(layer);
        }


            

    }

    //使用上首次生成方法增加该方法，进行弹幕发射
    public void AddFMCreateMessage(byte layer)
    {
        // Same steps as FirstCreateMessage; FragmentCreate calls it for rows that are free or
        // never registered.
        if(!dicMesOrder.ContainsKey(sh_FragTimeMark) || dicMesOrder[sh_FragTimeMark].Count == 0)
        {
            return;
        }
        
        if (!dicMesRow.ContainsKey(layer))
        {
            dicMesRow.Add(layer,false);
        }
        else
        {
            dicMesRow[layer] = false;
        }
        
        if (Instance.listPlayerWord.Count == 0)
        {
            OriCreateMessage(dicMesOrder[sh_FragTimeMark][GetRandMes(sh_FragTimeMark)], layer);
        }
        else
        {
            OriCreateSendMessage(layer);
        }


    }

    /// <summary>
    /// Shows queued player texts on rows currently flagged free, one text per row. If no row exists
    /// yet, row 0 is added as free so the text has a place. The loop walks keys 0 to Count-1.
    /// </summary>
    public void NewCreateSendMes()
    {   //创建自己的弹幕
        if (dicMesRow.Count == 0 && !dicMesRow.ContainsKey(0))
            dicMesRow.Add(0,true);

        for (int i = 0; i < dicMesRow.Count; i++)
        {
            if (dicMesRow[(byte)i])
            {
            	OriCreateSendMessage((byte)i);
            }
        }
        
    }

    //片段模式处理://
    private void FragmentCreate()
    {
        //每次调用判断个数，并发送弹幕
        if (!dicMesOrder.ContainsKey(sh_FragTimeMark) || dicMesOrder[sh_FragTimeMark].Count == 0)
        {
            return;
        }
        // Uses the same size thresholds as InitCreateMessage. A row gets a comment only if it is
        // flagged free or was never registered, so rows whose comment is still near the right edge
        // are skipped.
        if (dicMesOrder[sh_FragTimeMark].Count < 4)
        {
            for (int i = 0; i < 2; i++)
            {
                if (dicMesRow.ContainsKey((byte)i) && dicMesRow[(byte)i])
                {
                    AddFMCreateMessage((byte)i);
                }
                else if(!dicMesRow.ContainsKey((byte)i))
                {
                    AddFMCreateMessage((byte)i);
                }
            }
        }
        else if (dicMesOrder[sh_FragTimeMark].Count < 8)
        {
            for (int i = 0; i < 3; i++)
            {
                if (dicMesRow.ContainsKey((byte)i) && dicMesRow[(byte)i])
                {
                    AddFMCreateMessage((byte)i);
                }
                else if (!dicMesRow.ContainsKey((byte)i))
                {
                    AddFMCreateMessage((byte)i);
                }
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                if (dicMesRow.ContainsKey((byte)i) && dicMesRow[(byte)i])
                {
                    AddFMCreateMessage((byte)i);
                }
                else if (!dicMesRow.ContainsKey((byte)i))
                {
                    AddFMCreateMessage((byte)i);
                }
            }
        }
    }


    /// <summary>
    /// Called by a WordMessage crossing its spawn line; it picks a random comment from the current
    /// bucket and places it behind that one.
    /// </summary>
    public void MesCreateMessage(byte layer,float speed,float PosX)
    {
        //从当前的哈希表里面随机取出一个值基于这个值
        if (!dicMesOrder.ContainsKey(sh_FragTimeMark) || dicMesOrder[sh_FragTimeMark].Count == 0)
        {
            return;
        }
        CreateMessage(dicMesOrder[sh_FragTimeMark][GetRandMes(sh_FragTimeMark)], layer, speed, PosX);

    }

    public void CreateMessage(MessStu ms, byte layer , float speed, float PosX)
    {
    	
        //字符串创建
        if (ms.good > 0)
        {
            str_mesContent = ms.content + " " + ms.good;
        }
        else if(ms.good == 0)
        {
            str_mesContent = ms.content;
        }
        //计算子弹幕位置

        i_lengthHalf = str_mesContent.Length * 30 / 2; //计算字符串长度一半
        // Speed uses the content length only, without the appended count.
        f_Speed = by_baseSpeed + by_perSpeed * ms.content.Length;

        // If the new comment is no faster than the leader, it starts 50 px past the right edge.
        // Otherwise it is placed so that it reaches x = 0 just as the leader reaches the left
        // edge, at 50 steps a second. Example with half width 640, leader at x = 320 with speed 5,
        // and new speed 7: time = 960/250 = 3.84, so f_posX = 3.84*350 = 1344. A result left of
        // the right edge is pushed just outside it.
        if (f_Speed <= speed)
        {
            f_posX = i_screenWidHalf + i_lengthHalf + 50;
        }
        else
        {
            f_MoveTime = (i_screenWidHalf + PosX) / (speed * 50);
            f_posX = f_MoveTime * (f_Speed * 50);
            if (f_posX < i_screenWidHalf)
            {
                f_posX = i_screenWidHalf + i_lengthHalf;
            }
        }

        // Reuses the first idle item, or else creates one under ParentTrans with unit scale; the
        // width passed is i_lengthHalf*2.
        if (List_UnUseMes.Count == 0)
        {
            Clone = Instantiate(MessagePrefab) as GameObject;
            Clone.transform.SetParent(ParentTrans);
            Clone.transform.localScale = Vector3.one;
            WordMessage wms = Clone.GetComponent<WordMessage>();
            wms.SetContent(str_mesContent, i_lengthHalf * 2, new Vector3(f_posX, arr_f_orPos[layer], 0), layer, ms.good, f_Speed);
            List_UseMes.Add(wms);
        }
        else
        {
            List_UnUseMes[0].SetContent(str_mesContent, i_lengthHalf * 2, new Vector3(f_posX, arr_f_orPos[layer], 0), layer, ms.good, f_Speed);
            List_UseMes.Add(List_UnUseMes[0]);
            List_UnUseMes.RemoveAt(0);
        }
        // Removes the comment from the bucket so it cannot be picked again, and marks the row
        // busy.
        dicMesOrder[sh_FragTimeMark].Remove(ms);
        Instance.dicMesRow[layer] = false;
    }

    /// <summary>
    /// First comment of a row: it always starts just outside the right edge, with no spacing
    /// against a leader.
    /// </summary>
    public void OriCreateMessage(MessStu ms, byte layer)
    {
        //字符串创建
        if (ms.good > 0)
        {
            str_mesContent = ms.content + " " + ms.good;
        }
        else if (ms.good == 0)
        {
            str_mesContent = ms.content;
        }
        //计算子弹幕位置

        i_lengthHalf = str_mesContent.Length * 30 / 2; //计算字符串长度一半
        f_Speed = by_baseSpeed + by_perSpeed * ms.content.Length;

        if (List_UnUseMes.Count == 0)
        {
            Clone = Instantiate(MessagePrefab) as GameObject;
            Clone.transform.SetParent(ParentTrans);
            Clone.transform.localScale = Vector3.one;
            WordMessage wms = Clone.GetComponent<WordMessage>();
            wms.SetContent(str_mesContent, i_lengthHalf * 2, new Vector3(i_screenWidHalf + i_lengthHalf, arr_f_orPos[layer], 0), layer, ms.good, f_Speed);
            List_UseMes.Add(wms);
        }
        else
        {
            List_UnUseMes[0].SetContent(str_mesContent, i_lengthHalf * 2, new Vector3(i_screenWidHalf + i_lengthHalf, arr_f_orPos[layer], 0), layer, ms.good, f_Speed);
            List_UseMes.Add(List_UnUseMes[0]);
            List_UnUseMes.RemoveAt(0);
        }
        dicMesOrder[sh_FragTimeMark].Remove(ms);
        Instance.dicMesRow[layer] = false;
    }

    /// <summary>
    /// Same placement as CreateMessage, but the text is popped from listPlayerWord, good is 0 so
    /// there is no tint, and dicMesOrder is not touched. The queue must be non-empty; WordMessage
    /// checks this before calling.
    /// </summary>
    public void CreateSendMessage( byte layer , float speed , float posX )
    {
        str_mesContent = Instance.listPlayerWord[0];
        Instance.listPlayerWord.RemoveAt(0);

        //计算子弹幕位置
        i_lengthHalf = str_mesContent.Length * 30 / 2; //计算字符串长度一半
        f_Speed = by_baseSpeed + by_perSpeed * str_mesContent.Length ;

        if (f_Speed <= speed)
        {
            f_posX = i_screenWidHalf + i_lengthHalf + 50;
        }
        else
        {
            f_MoveTime = (i_screenWidHalf + posX) / (speed * 50);
            f_posX = f_MoveTime * (f_Speed * 50);
            if (f_posX < i_screenWidHalf)
            {
                f_posX = i_screenWidHalf + i_lengthHalf;
            }
        }

        if (List_UnUseMes.Count == 0)
        {
            Clone = Instantiate(MessagePrefab) as GameObject;
            Clone.transform.SetParent(ParentTrans);
            Clone.transform.localScale = Vector3.one;
            WordMessage wms = Clone.GetComponent<WordMessage>();
            wms.SetContent(str_mesContent, i_lengthHalf * 2, new Vector3(f_posX, arr_f_orPos[layer], 0), layer, 0, f_Speed);
            List_UseMes.Add(wms);
        }
        else
        {
            List_UnUseMes[0].SetContent(str_mesContent, i_lengthHalf * 2, new Vector3(f_posX, arr_f_orPos[layer], 0), layer, 0, f_Speed);
            List_UseMes.Add(List_UnUseMes[0]);
            List_UnUseMes.RemoveAt(0);
        }

        Instance.dicMesRow[layer] = false;
    }

    public void OriCreateSendMessage(byte layer)
    {
        // With an empty queue nothing spawns and the row flag stays as it was.
        if (Instance.listPlayerWord.Count == 0)
            return;
        str_mesContent = Instance.listPlayerWord[0];
        Instance.listPlayerWord.RemoveAt(0);

        i_lengthHalf = str_mesContent.Length * 30 / 2; //计算字符串长度一半
        f_Speed = by_baseSpeed + by_perSpeed * str_mesContent.Length;

        if (List_UnUseMes.Count == 0)
        {
            Clone = Instantiate(MessagePrefab) as GameObject;
            Clone.transform.SetParent(ParentTrans);
            Clone.transform.localScale = Vector3.one;
            WordMessage wms = Clone.GetComponent<WordMessage>();
            wms.SetContent(str_mesContent, i_lengthHalf * 2, new Vector3(i_screenWidHalf + i_lengthHalf, arr_f_orPos[layer], 0), layer, 0, f_Speed);
            List_UseMes.Add(wms);
        }
        else
        {
            List_UnUseMes[0].SetContent(str_mesContent, i_lengthHalf * 2, new Vector3(i_screenWidHalf + i_lengthHalf, arr_f_orPos[layer], 0), layer, 0, f_Speed);
            List_UseMes.Add(List_UnUseMes[0]);
            List_UnUseMes.RemoveAt(0);
        }


        Instance.dicMesRow[layer] = false;
    }

    public void HideMes()
    {
        // Hide removes each item from List_UseMes, which is what ends this loop.
        while(List_UseMes.Count > 0)
        {
            List_UseMes[0].Hide();
        }
        
        // Frees every row and discards the current bucket so its comments do not reappear;
        // spawning resumes with the next second's bucket.
        for (int i = 0; i < dicMesRow.Count; i++)
        {
            if (dicMesRow.ContainsKey((byte)i))
            {
                dicMesRow[(byte)i] = true;
            }
        }
        //失能后把所有弹幕都设置为能发送的
        dicMesOrder.Remove(sh_FragTimeMark);
    }
    #region Other
    //从该集合中随机取出弹幕
    private int GetRandMes(short witch)
    {
        // Returns a random index in [0, count) of the current bucket; callers first check that the
        // bucket is non-empty.
        return rand.Next(0, dicMesOrder[sh_FragTimeMark].Count);
    }

    //准备开始
    public void StartAddFM()
    {
        // Resumes spawning and movement; WordPlayBtn calls this.
        b_isPuase = false;
    }
    public void ComputeFrageMent() { }

    //得到当前的弹幕数量
    public int ListWordCount()
    {
        // WordMessage uses this to decide whether a follower can be chained.
        if (dicMesOrder.ContainsKey(sh_FragTimeMark))
            return dicMesOrder[sh_FragTimeMark].Count;
        else
            return 0;
    }
    
    private void FirstGetWordMess()
    {
    }

    public void GetWordMess()
    {
    }
    #endregion

    #region Other
    public string GetVideoName
    {
        get { return str_nowVideoName; }
    }
    #endregion

    public bool IsPuase
    {
        get { return b_isPuase; }

    }

    #region 必须打开关闭的部分
    //打开所有的弹幕物体
    public void ShowSendObj()
    {
        // Called by WordSwitchBtn when its open animation ends.
        SendObj.SetActive(true);
        InputObj.SetActive(true);
    }

    //关闭所有的弹幕物体
    public void NotShowObj()
    {
        SendObj.SetActive(false);
        InputObj.SetActive(false);
    }

    //暂停弹幕
    public void PauseWord()
    {
        // Stops CreatWord and every WordMessage step until StartAddFM.
        b_isPuase = true;
    }
    #endregion
    #endregion 
}
