/*
 * Plays full-screen videos through MediaPlayerCtrl, with subtitles loaded from a JSON file that
 * has the same name as the video. Play loads the subtitles and the video and pauses background
 * music. When the first frame is ready, Ready polls SubtitleShow every 0.05 s. When the video
 * ends, Finished either restores the main UI or, if m_StopMovie was set, shows a yes/no choice.
 * SelectYes and SelectNo then play the branch video and report the choice. SetCameraEnabled tears
 * playback down and deletes downloaded mp4 files.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using DG.Tweening;
using Utility;

public class PlayMovie : MonoBehaviour {

	public MediaPlayerCtrl scrMedia;
    public GameObject m_objVideo;
    public MeshRenderer m_MeshRender;
	/// <summary>
	/// Texture put back on the video mesh when playback is torn down.
	/// </summary>
	public Texture m_AlphaTex;
	
	/// <summary>
	/// Screen size at the last Resize; Ready compares against these to spot a change.
	/// </summary>
	private int m_iOrgWidth;
	private int m_iOrgHeight;

    public GameObject YesOrNoObj;
    public UnityEngine.UI.Text yes_text;
    public UnityEngine.UI.Text no_text;
	/// <summary>
	/// Branch video names taken from the yes/no JSON in the choice overload of Play.
	/// </summary>
	private string yes_path;
    private string no_path;
	/// <summary>
	/// True makes Finished show the yes/no choice instead of closing the video.
	/// </summary>
	private bool m_StopMovie;

    private Animator m_MovieAnimator;

    /// <summary>
    /// Subtitle JSON array: each entry has s (start second), e (end second), n (speaker) and c
    /// (text).
    /// </summary>
    JsonData SubtitleData;
    /// <summary>
    /// Index where the next scan begins; it moves only when the scan stops to wait for an upcoming
    /// entry.
    /// </summary>
    short SubtitleStart;
    /// <summary>
    /// Index of the entry on screen, used to tell when the last one ends.
    /// </summary>
    short SubtitleCount;
    double SubtitleStartTime;   //字幕开始时间
    double SubtitleEndTime;     //字幕结束时间
    // 字幕等待状态
    // 0：无需等待
    // 1：等待字幕显示
    // 2：字幕显示中
    byte SubtitleWait;

	/// <summary>
	/// Video names from the last choice sequence, kept so SetCameraEnabled can delete their files.
	/// </summary>
	private Boo.Lang.List<string> mMoiveStrs = new Boo.Lang.List<string>();
	/// <summary>
	/// Set false by PlayVideo so Finished skips restoring the main UI once, then resets it to true.
	/// </summary>
	private bool m_ShowUi = true;
	
    void Start()
    {
		Resize();
        m_MovieAnimator = GetComponent<Animator>();
		scrMedia.OnEnd += Finished;
		scrMedia.OnVideoFirstFrameReady += Ready;
    }

	/// <summary>
	/// Scale is 20 divided by height/width. Example: 1920x1080 gives 1080/1920 = 0.5625, so
	/// 20/0.5625 ≈ 35.6 on x and y.
	/// </summary>
	void Resize(){
		m_iOrgWidth = Screen.width;
		m_iOrgHeight = Screen.height;
		float fRate = m_iOrgHeight / (float)m_iOrgWidth;
		m_objVideo.transform.localScale = new Vector3(20 / fRate, 20 / fRate, 1.0f);
        m_objVideo.transform.GetComponent<MediaPlayerCtrl>().Resize();
	}

    /// <summary>
    /// Polled state machine. Example entries {s:2,e:5} and {s:8,e:10}: at second 3 entry 0 shows
    /// (state 2). At second 6 it hides, and the rescan finds entry 1 not yet started, so it waits
    /// (state 1). At second 8 it rescans and shows entry 1.
    /// </summary>
    void SubtitleShow()
    {
        // 视频播放进度
        int ProgTime = scrMedia.GetSeekPosition() / 1000;
        // Skips entries already over; an entry shows while progress is between s and e, both
        // inclusive. If every entry is over, the loop ends and nothing shows.
        if (SubtitleWait == 0)
        {
            for (short i = SubtitleStart; i < SubtitleData.Count; ++i)
            {
                double s = (double)SubtitleData[i]["s"];
                double e = (double)SubtitleData[i]["e"];
                if (ProgTime > e) continue;
                if (ProgTime < s)
                {
                    SubtitleStartTime = s;
                    SubtitleWait = 1;
                    SubtitleStart = i;
                    break;
                }
                // 开始显示字幕
                var name = (string)SubtitleData[i]["n"];
                var content = (string)SubtitleData[i]["c"];
                SubtitleEndTime = e;
                ManagerScript.Instance.m_MovieChat.SetShow(false, false);
                ManagerScript.Instance.m_MovieChat.SetMovieChat(name, content);
                SubtitleCount = i;
                SubtitleWait = 2;
                return;
            }
        }
        else if (SubtitleWait == 1)
        {
            // Goes back to scanning, which shows the awaited entry on the next poll.
            if (ProgTime >= SubtitleStartTime){
                SubtitleWait = 0;
            }
        }
        else if (SubtitleWait == 2)
        {
            if (ProgTime > SubtitleEndTime)
            {
                // After the last entry, polling stops. If m_StopMovie is set, it returns first, so
                // the last line stays on screen and polling runs on until Finished cancels it.
                if (SubtitleCount == SubtitleData.Count - 1)
                {
                    if (m_StopMovie) return;
                    CancelInvoke("SubtitleShow");
                }
                SubtitleWait = 0;
                ManagerScript.Instance.m_MovieChat.SetHide();
            }
        }
    }

	/// <summary>
	/// Same as PlayVideoShowUI, except the main UI stays hidden after this one video ends.
	/// </summary>
	public IEnumerator PlayVideo(string movie)
	{
		m_ShowUi = false;
		yield return StartCoroutine(Play(movie));
	}

	public IEnumerator PlayVideoShowUI(string movie)
	{
		yield return StartCoroutine(Play(movie));
	}

    /// <summary>
    /// Returns once the video has started, not when it ends. The end is handled by the Ready and
    /// Finished callbacks.
    /// </summary>
    public IEnumerator Play(string movie, bool stop = false, bool isStreamingAssets = false, bool isBarrage = true)
    {
		Commons.Instance.DestroyScore ();
		if (GameMain.Instance != null)
			GameMain.Instance.MainLock = false;
		
		MainAudioSources.Instance._backSouce.Pause ();

		if (GameMain.Instance != null && GameMain.Instance.MainAnimator != null) {
	        GameMain.Instance.HideUI();
		}
		
		m_StopMovie = stop;

        // 加载字幕数据
        string subtitle_path = string.Empty;
        // StreamingAssets videos use a path with a slash after the root; downloaded ones append to
        // AssetsPath directly.
        if (isStreamingAssets )
            subtitle_path = string.Format("{0}/Memory/Resource/Movie/{1}.json", Application.streamingAssetsPath, movie);
        else
            subtitle_path = string.Format("{0}Memory/Resource/Movie/{1}.json", ManagerScript.Instance.AssetsPath, movie);
        WWW www_subtitle = new WWW(subtitle_path);
        yield return www_subtitle;
        // A missing or unreadable subtitle file is not an error: SubtitleData becomes null, and
        // Ready then hides the chat box.
        if (www_subtitle.error != null)
        {
            SubtitleData = null;
        }
        else
        {
            string text = www_subtitle.text;
            SubtitleData = JsonMapper.ToObject(text);
        }
        www_subtitle.Dispose();

        ManagerScript.Instance.m_MovieChat.MovieMode();

        // 加载视频
        if (isStreamingAssets)
        {
            scrMedia.Load("Movie/" + movie + ".mp4");
            // Waits one second between Load and Play.
            yield return new WaitForSeconds(1);
            scrMedia.Play();
        }
        else
        {
            scrMedia.Load(ManagerScript.Instance.AssetsPath + "Memory/Resource/Movie/" + movie + ".mp4");
            yield return new WaitForSeconds(1);
            scrMedia.Play();
        }
		
		// The word canvas is skipped for the intro video and when isBarrage is false.
		if (movie != "intro" && isBarrage) {
			Commons.Instance.CreateWordCanvas(movie);
		}
		
		Singleton<EventManager>.Instance.DispatchEvent(EventID.StartMove);
		// Stays true until Finished clears it.
		MainBtnsCtr.bHasPlayVido = true;
    }

	/// <summary>
	/// yes and no are JSON arrays whose first element is the branch video name. The button text is
	/// set right after the main video starts.
	/// </summary>
	public IEnumerator Play(string movie, string yes, string yes_char, string no, string no_char, bool stop = false)
	{
        yield return StartCoroutine(Play(movie, stop));

        yes_text.text = yes_char;
        no_text.text = no_char;
        
        JsonData YesData = JsonMapper.ToObject(yes);
        string yes_movie = (string)YesData[0];
        JsonData NoData = JsonMapper.ToObject(no);
        string no_movie = (string)NoData[0];

		mMoiveStrs.Clear();
		mMoiveStrs.Add(movie);
		mMoiveStrs.Add(yes_movie);
		mMoiveStrs.Add(no_movie);

		yes_path = yes_movie;
		no_path = no_movie;
    }

    /// <summary>
    /// Plays the yes branch with stop left false, so its end closes the video normally. It reports
    /// select 0 with command bytes 3 and 5.
    /// </summary>
    public void SelectYes()
    {
		MainAudioSources.Instance.PlayEffectSound2(eButtons.moviechoice);
        ManagerScript.Instance.m_MovieChat.SetHide();
        YesOrNoObj.SetActive(false);
        StartCoroutine(Play(yes_path));
        m_StopMovie = false;

		//选择播放情景动画
		ProtoMain.CTS_ChangeDay cts = new ProtoMain.CTS_ChangeDay ();
		cts.select = 0;
		ManagerScript.Instance.m_ClientNetwork.Send (cts, (byte)3, (byte)5);

		//如果是新手
		if(Commons.Instance.byGuideStep < 210){
			Commons.Instance.GuideCanvasScript.JugmentSaveStep();
		}

		//如果情景为0，锁定为第一天
		if(GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == 0){
			GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day = 1;
			TalkingDataCtr.Instance.DayBegin(Commons.Instance.byGirlOrder,GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day.ToString());
		}
    }

    /// <summary>
    /// Same as SelectYes with select 1, but it finds the girl by GirlId - 1001 (for example, 1002
    /// gives index 1) and logs no day start.
    /// </summary>
    public void SelectNo()
    {
		MainAudioSources.Instance.PlayEffectSound2(eButtons.moviechoice);
        ManagerScript.Instance.m_MovieChat.SetHide();
        YesOrNoObj.SetActive(false);
		StartCoroutine (Play (no_path));
		m_StopMovie = false;

		//选择播放情景动画
		ProtoMain.CTS_ChangeDay cts = new ProtoMain.CTS_ChangeDay ();
		cts.select = 1;
		ManagerScript.Instance.m_ClientNetwork.Send (cts, (byte)3, (byte)5);

		//如果是新手
		if(Commons.Instance.byGuideStep < 210){
			Commons.Instance.GuideCanvasScript.JugmentSaveStep();
		}

		//如果情景为0，锁定为第一天
		if(GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day == 0){
			GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day = 1;
		}
    }

    

	/// <summary>
	/// Resizes if the screen size changed since the last Resize, then shows the video camera.
	/// </summary>
	void Ready(){
		if (m_iOrgWidth != Screen.width) {
			Resize ();
		}
        if (m_iOrgHeight != Screen.height)
        {
		    Resize();
        }
        m_MovieAnimator.Play("MovieShow");
        GetComponent<Camera>().enabled = true;

        // 显示字幕
         if (SubtitleData != null)
         {
             // 初始化字幕下标
             SubtitleStart = 0;
             // 初始化字幕结束时间
             SubtitleEndTime = 0;
             SubtitleStartTime = 0;
             SubtitleWait = 0;
             SubtitleCount = 0;
             // 快速判断字幕
             InvokeRepeating("SubtitleShow", 0, 0.05f);
             ManagerScript.Instance.m_MovieChat.ChatTrans.gameObject.SetActive(true);
         }
         else
         {
             ManagerScript.Instance.m_MovieChat.SetShow(false, false);
             ManagerScript.Instance.m_MovieChat.ChatTrans.gameObject.SetActive(false);
         }
	}

	/// <summary>
	/// Runs on the player's OnEnd and from StopMoive. It stops subtitle polling before deciding
	/// between closing and offering the choice.
	/// </summary>
	void Finished(){
		Singleton<EventManager>.Instance.DispatchEvent(EventID.StopMove);
		CancelInvoke("SubtitleShow");
		scrMedia.Resize();

		if (!m_StopMovie) {
			// When m_ShowUi is false, this end consumes it: the UI stays hidden and the flag goes
			// back to true.
			if (m_ShowUi) {
				if (GameMain.Instance != null && GameMain.Instance.MainAnimator != null) {
					GameMain.Instance.ShowUI ();
				}else if(GameMain.Instance != null){
					GameMain.Instance.MainLock = true;
				}
			} else {
				m_ShowUi = true;
			}
			m_MovieAnimator.Play ("MovieHide");
			ManagerScript.Instance.m_MovieChat.SetHide ();
		} else {
			YesOrNoObj.SetActive(true);
			YesOrNoObj.GetComponent<Animator>().Play("ShowYesOrNo");
		}
		
		// On game over, chains the ending video for girl order 0 or 1 and clears the flag, so it
		// plays only once.
		if (GameMain.Instance != null && GameMain.Instance.GameOver) {
			if (Commons.Instance.byGirlOrder == 0) {
				StartCoroutine(PlayVideoShowUI ("1001_m99_end"));
			} else if (Commons.Instance.byGirlOrder == 1) {
				StartCoroutine(PlayVideoShowUI ("1002_m50_end"));
			}
			GameMain.Instance.GameOver = false;
		}
		
		Commons.Instance.DestroyWordCanvas ();
		StartCoroutine(Commons.Instance.CreateGetItem ());
		
		// At day 8 the QQ guide appears once per install, tracked by the AddQQ PlayerPrefs key. At
		// days 10 and 16 the binding tips open on every video end.
		if (MainBtnsCtr.Instance != null && GameMain.m_GirlInfo [Commons.Instance.byGirlOrder].Day == 8) {
			if (!PlayerPrefs.HasKey("AddQQ")) {
				Commons.Instance.CreateAddQQGuild ();
				PlayerPrefs.SetInt ("AddQQ", 1);
			}
		} else if (MainBtnsCtr.Instance != null) {
			if(GameMain.m_GirlInfo [Commons.Instance.byGirlOrder].Day == 10 || GameMain.m_GirlInfo [Commons.Instance.byGirlOrder].Day == 16){
				SettingBtn.Instance.OpenBinDingTips();
			}
		}
		
		MainBtnsCtr.bHasPlayVido = false;
	}

	/// <summary>
	/// Deletes each recorded video from the persistent path, except names containing 1001_m1,
	/// 1002_m1 or intro. This is a substring test, so a name such as 1001_m12 is kept too.
	/// </summary>
	public void SetCameraEnabled(){
		m_MeshRender.material.mainTexture = m_AlphaTex;
		GetComponent<Camera>().enabled = false;
		scrMedia.UnLoad ();
		
		if (MemoryPanel.Instance != null) {
			MemoryPanel.Instance.bVedioOver = false;
		}
		
		for (int i = 0; i < mMoiveStrs.Count; ++i) {
			string pathName = string.Format("{0}Memory/Resource/Movie/{1}.mp4", ABConstConfig.GetPersistentPath_FileStream, mMoiveStrs[i]);
			LogManager.Log("--------------准备删除----------pathName:" + pathName);
			if(pathName.Contains("1001_m1") || pathName.Contains("1002_m1") || pathName.Contains("intro"))
				continue;
			if (System.IO.File.Exists(pathName)) {
				System.IO.File.Delete (pathName);
				LogManager.Log("--------------删除成功----------pathName:" + pathName);
			}
		}
		bool hasDown = true;
		// The current file is deleted under the same substring rule. Its first 8 characters are
		// dropped to get the path passed to File.Exists.
		if(scrMedia.m_strFileName.Contains("1001_m1") || scrMedia.m_strFileName.Contains("1002_m1") || scrMedia.m_strFileName.Contains("intro"))
		{
			hasDown = false;
		}
		if (hasDown &&scrMedia.m_strFileName != string.Empty) {
			string path = scrMedia.m_strFileName.Remove(0,8);
			LogManager.Log("--------------准备删除----------pathName:" + path);
			if(System.IO.File.Exists(path)){
				System.IO.File.Delete(path);
				LogManager.Log("--------------删除成功----------pathName:" + path);
			}
		}
		mMoiveStrs.Clear();
		MainAudioSources.Instance._backSouce.Play ();
		scrMedia.m_strFileName = string.Empty;
	}

	/// <summary>
	/// Clearing the file name first stops SetCameraEnabled from deleting the current file. Finished
	/// is then called directly.
	/// </summary>
	public void StopMoive(){
		scrMedia.Stop ();
		scrMedia.m_strFileName = string.Empty;
		Finished ();
	}

	public void StartMoive(){
		scrMedia.Play ();
	}

	public void PauseMoive(){
		scrMedia.Pause ();
	}

	/// <summary>
	/// Whole seconds, truncated from the millisecond seek position.
	/// </summary>
	public int GetMovieTime(){
		int iSecond = scrMedia.GetSeekPosition()/1000;
		return iSecond;
	}

	/// <summary>
	/// Extra end handlers run alongside Finished; callers remove them with DelFinishEvent.
	/// </summary>
	public void SetFinishEvent(MediaPlayerCtrl.VideoEnd handler){
		scrMedia.OnEnd += handler;
	}

	public void DelFinishEvent(MediaPlayerCtrl.VideoEnd handler){
		scrMedia.OnEnd -= handler;
	}
	
}
