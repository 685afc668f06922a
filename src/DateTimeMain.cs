/*
 * Plays a scripted date scene. StartDateTime loads a JSON chat script chosen by girl, place and
 * path, and shows the first entry once the place picture has loaded. After that, each click on the
 * shared MovieChat panel calls ShowNextChat, which advances DateTimeProgress through the entries.
 * An entry's n field selects how it behaves: a timed wait with growing dots, a stat check that
 * picks a branch, a choice that wires up option handlers, a reply that shows the chosen branch, or
 * plain dialogue. Choices and checks are sent to the server. When the script runs out the object
 * destroys itself, and OnDestroy restores music, UI and guide state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ProtoDate;
using ProtocolBuffer;
using LitJson;
using System;

public class DateTimeMain : MonoBehaviour
{
    public AudioSource m_Audio;
    public Animator DateTimeAni;
    public Animator Photo1Ani;
    public Animator Photo2Ani;
    private VoiceControl mVoiceControl;         //语音控制器

    public RawImage Place_pic;
    public RawImage Photo1;
    public RawImage Photo2;
    private Texture mTexture;

    /// <summary>
    /// Photo slot state for SetPhoto: it is 0 until the first photo is shown and then alternates
    /// between 1 and 2. StartDateTime does not reset it.
    /// </summary>
    private byte PhotoNum;
    /// <summary>
    /// Index of the next entry to show in DateTimeData. A choice entry has already been passed when
    /// its option is clicked, so OptionSelete reads DateTimeProgress - 1.
    /// </summary>
    private short DateTimeProgress;
    private JsonData DateTimeData;
    /// <summary>
    /// Branch index from 0 to 2, set by a choice or a stat check. Reply entries use it to index
    /// their per-branch s, v and p arrays.
    /// </summary>
    private int SelectNum = 0;
    private bool m_bPlus = false;
    /// <summary>
    /// Set from the first entry's name and used as the speaker name on waiting entries.
    /// </summary>
    private string PlaceName = string.Empty;
    /// <summary>
    /// Text of the current waiting entry; each WaitDateChat tick adds one dot to it.
    /// </summary>
    private string SaveChat = string.Empty;

    void Start()
    {
        MainAudioSources.Instance._backSouce.Pause();
        GetComponent<Canvas>().worldCamera = GameMain.Instance.m_MainCamera;
        // OnDestroy removes an equal delegate, which detaches this subscription when the scene
        // closes.
        ManagerScript.Instance.m_MovieChat.Next_Event += new MovieChat.OnClickNext(ShowNextChat);
        mVoiceControl = transform.GetComponent<VoiceControl>();
    }

    /// <summary>
    /// Loads an mp3 by name from AssetsPath and plays it on m_Audio; on a load error it only logs
    /// and stops.
    /// </summary>
    public IEnumerator Play(string audio)
    {
        string path = string.Empty;
        path = string.Format("{0}{1}.mp3", ManagerScript.Instance.AssetsPath, audio);

        WWW www_audio = new WWW(path);
        yield return www_audio;
        if (www_audio.error != null)
        {
            Debug.Log(www_audio.error);
            yield break;
        }
        m_Audio.clip = www_audio.GetAudioClip();
        www_audio.Dispose();
        m_Audio.Play();
    }
    
    /// <summary>
    /// Plus dates load one file per path and take its first chat array, while normal dates load one
    /// file per place and index chat by path. For example, girl 1001, place 3, path 2 reads
    /// textfiles_yhplus/1001_p3_2.json, or else textfiles_yh/1001_p3.json with chat[2].
    /// </summary>
    public IEnumerator StartDateTime(int girlid, byte placeid, byte path, bool bPlus = false)
    {
        m_bPlus = bPlus;
        DateTimeAni.enabled = true;                                     //初始化开场动画
        DateTimeProgress = 0;
        SelectNum = 0;

        string date_path = string.Empty;
        if (m_bPlus)
        {
            date_path = string.Format("{0}textfiles_yhplus/{1}_p{2}_{3}.json", ManagerScript.Instance.AssetsPath, girlid, placeid, path);
        }
        else
        {
            date_path = string.Format("{0}textfiles_yh/{1}_p{2}.json", ManagerScript.Instance.AssetsPath, girlid, placeid);
        }

        WWW www_date = new WWW(date_path);
        yield return www_date;
        if (www_date.error != null)
        {
            DateTimeData = null;
            Debug.Log(www_date.error);
        }
        else
        {
            if (m_bPlus)
                DateTimeData = JsonMapper.ToObject(www_date.text)["chat"][0];
            else
                DateTimeData = JsonMapper.ToObject(www_date.text)["chat"][path];
        }
        www_date.Dispose();
        // When the script failed to load, DateTimeData is null and nothing is shown here.
        if (DateTimeData != null)
        {
            //部分地点约会图片使用地点图片替换
            var reader = SqLiteConnector.Instance.ExecuteQuery("select pic from date_place where id = " + placeid);
            reader.Read();
            // Removes the "place_" part of the place picture name, so the texture loaded is the
            // date picture with the remaining name.
            string pic_path = reader.GetString(reader.GetOrdinal("pic")).Replace("place_", string.Empty);
            // Entry 0 is shown only after the texture has loaded into Place_pic. Its voice plays
            // unless Commons.MusicSwitch is 1, and progress moves to 1, so the first click shows
            // entry 1.
            UIResourceLoadMgr.LoadAsset_Texture((string)pic_path, (o) =>
            {
                string name = (string)DateTimeData[DateTimeProgress]["n"];
                string chat = (string)DateTimeData[DateTimeProgress]["c"];
                string voice = (string)DateTimeData[DateTimeProgress]["v"];
                if (voice != string.Empty)
                {
                    if(Commons.MusicSwitch!=1)
                    {
                         mVoiceControl.PlayBackGroundMusic(voice);
                    }                                     
                }
                PlaceName = name;

                DateTimeProgress++;
                ManagerScript.Instance.m_MovieChat.SetShow(false, false);
                ManagerScript.Instance.m_MovieChat.SetMovieChat(name, chat);
                ManagerScript.Instance.m_MovieChat.DateMode();
            }
            //---------部分地点约会图片使用地点图片，非原约会图片
            , Place_pic
            );
        }
    }

    
    /// <summary>
    /// Handles a click on option num of the choice entry. For cost types 2 and 3 it returns early
    /// with a tip when gold or gems fall short, leaving the option handlers attached so another
    /// option can be picked. Otherwise it sends the choice to the server with type 1 for plus dates
    /// and 0 otherwise, detaches the handlers, stores SelectNum and shows the next entry at once.
    /// </summary>
    void OptionSelete(int num)
    {
        JsonData score_data = JsonMapper.ToObject((string)DateTimeData[DateTimeProgress - 1]["score"]);
        if ((int)score_data[num]["type"] == 1)
        {
        }
        else if ((int)score_data[num]["type"] == 2)
        {
            //如果金币不足
            if ((int)score_data[num]["value"] > GameMain.m_RoleData.Gold)
            {
                Commons.Instance.CreateSystemTip("金币不足",true);
                return;
            }
        }
        else if ((int)score_data[num]["type"] == 3)
        {
            //如果钻石不足
            if ((int)score_data[num]["value"] > GameMain.m_RoleData.Gem)
            {
                Commons.Instance.CreateSystemTip("宝石不足", true);
                return;
            }
            //统计
            TalkingDataCtr.Instance.OnPurchase("约会花宝石", (int)score_data[num]["value"], (int)score_data[num]["value"]);
            TalkingDataCtr.Instance.OnUse("约会花宝石", (int)score_data[num]["value"]);
        }

        //选择后的结局剔除选项
        string allow_value = (string)DateTimeData[DateTimeProgress - 1]["allow"];
        JsonData allowtmp = JsonMapper.ToObject(allow_value);
        // A nonzero allow value below 1000 ends the date: progress jumps to the end, so
        // ShowNextChat hides the panel and destroys the object. For example, allow [0,5,1000] ends
        // it on option 1, while options 0 and 2 continue.
        if ((int)allowtmp[num] != 0 && (int)allowtmp[num] < 1000)          //约会后续返回了否的案例
        {
            DateTimeProgress = (short)DateTimeData.Count;                      //跳过后续(理应不存在)然后直接在ShowNextChat里面销毁本身
        }
        CTS_SelectChat chat = new CTS_SelectChat();
        chat.num = (byte)num;
        if (m_bPlus)
        {
            chat.type = 1;
            ManagerScript.Instance.m_ClientNetwork.Send(chat, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_SelectChat);
        }
        else
        {
            chat.type = 0;
            ManagerScript.Instance.m_ClientNetwork.Send(chat, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_SelectChat);
        }
        if (m_bPlus)
        {
            // The girl info index is the girl id minus 1001, so id 1003 maps to index 2.
            GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Activity = 1;
        }
        // Removing equal delegates detaches the handlers added for this choice, so later option
        // clicks no longer reach OptionSelete.
        ManagerScript.Instance.m_MovieChat.Option1_Event -= new MovieChat.OnClickNext(Options1);
        ManagerScript.Instance.m_MovieChat.Option2_Event -= new MovieChat.OnClickNext(Options2);
        ManagerScript.Instance.m_MovieChat.Option3_Event -= new MovieChat.OnClickNext(Options3);
        SelectNum = num;
        ManagerScript.Instance.m_MovieChat.DateMode();
        ShowNextChat();
        
    }
    void Options1()
    {
        OptionSelete(0);
    }
    void Options2()
    {
        OptionSelete(1);
    }
    void Options3()
    {
        OptionSelete(2);
    }
    //如果遇到真正的约会代码则等待
    void WaitForDateTiem()
    {
        CancelInvoke("WaitDateChat");
        ShowNextChat();
    }
    /// <summary>
    /// Repeats every 0.83 seconds, so seven dots are added before the 6 second timeout at 0.83,
    /// 1.66 and so on up to 5.81.
    /// </summary>
    void WaitDateChat()
    {
        SaveChat += ".";
        ManagerScript.Instance.m_MovieChat.SetMovieChat(PlaceName, SaveChat);
    }
    /// <summary>
    /// Waits one frame and then advances. Entries with no visible output use it, so the next entry
    /// is shown on a fresh frame rather than through a nested call.
    /// </summary>
    IEnumerator NextChat()
    {
        yield return null;
        ShowNextChat();
    }
    /// <summary>
    /// Shows the entry at DateTimeProgress and dispatches on its n field. Displayed entries fall
    /// through to the increment at the end, while check entries and empty replies increment and
    /// chain to the following entry through NextChat.
    /// </summary>
    void ShowNextChat()
    {
        MainAudioSources.Instance.PlayEffectSound(eButtons.botton02);
        // Past the last entry the panel hides and the object is destroyed, which runs the
        // OnDestroy cleanup.
        if (DateTimeProgress >= DateTimeData.Count)
        {
            ManagerScript.Instance.m_MovieChat.SetHide();
            DestroyObject(gameObject);
            return;
        }

        string name = (string)DateTimeData[DateTimeProgress]["n"];
        string chat = (string)DateTimeData[DateTimeProgress]["c"];
        string pic = (string)DateTimeData[DateTimeProgress]["p"];
        string voice = (string)DateTimeData[DateTimeProgress]["v"];

        ManagerScript.Instance.m_MovieChat.SetHide();
        // In reply entries v is a JSON array with one voice per branch and is indexed by
        // SelectNum, unless the c field is "我".
        if (name == "回复" && chat != "我")
        {
            JsonData voicedata = JsonMapper.ToObject(voice);
            voice = (string)voicedata[SelectNum];
        }

        if (voice != string.Empty)
        {
            ManagerScript.Instance.m_PlayVoice.Stop();       //语音停止
            mVoiceControl.Play(voice);
        }

        // Waiting entry: it shows the text with growing dots and resumes by itself after 6
        // seconds, and both photos hide.
        if (name == "约会")
        {
            ManagerScript.Instance.m_MovieChat.SetMovieChat(PlaceName, chat);
            ManagerScript.Instance.m_MovieChat.SetShow(false, false);
            SaveChat = chat;
            Invoke("WaitForDateTiem", 6.0f);
            InvokeRepeating("WaitDateChat", 0.83f, 0.83f);
            // Reset so replies after a wait use branch 0 unless a later choice or check sets it.
            SelectNum = 0;

            Photo1Ani.Play("HidePhoto");
            Photo2Ani.Play("HidePhoto");
        }
        else if (name == "判定")
        {
            // s holds JSON with a type that picks one of four role stats, and a score array of two
            // thresholds.
            string size = (string)DateTimeData[DateTimeProgress]["s"];
            JsonData size_data = JsonMapper.ToObject(size);

            byte check_num = (byte)(int)size_data["type"];
            short val = 0;
            if (check_num == 1)
            {
                //温柔值
                val = GameMain.m_RoleData.BinaryData.wh_value;
            }
            else if (check_num == 2)
            {
                //野性值
                val = GameMain.m_RoleData.BinaryData.ys_value;
            }
            else if (check_num == 3)
            {
                //天宁值
                val = GameMain.m_RoleData.BinaryData.tn_value;
            }
            else if (check_num == 4)
            {
                //任性值
                val = GameMain.m_RoleData.BinaryData.rz_value;
            } 

            // Branch 2 is chosen at or above the second threshold, branch 1 at or above the first,
            // and branch 0 otherwise. With score [30,60], a value of 45 gives 1 and 60 gives 2.
            if (val >= (short)(int)size_data["score"][1])
            {
                SelectNum = 2;
            }
            else if (val >= (short)(int)size_data["score"][0])
            {
                SelectNum = 1;
            }
            else
            {
                SelectNum = 0;
            }

            CTS_MatchChat matchchat = new CTS_MatchChat();

            if (m_bPlus)
            {
                matchchat.type = 1;

                GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Activity = 1;
            }
            else
            {
                matchchat.type = 0;
            }
            // Only the type is set on the message, 1 for plus dates and 0 otherwise.
            ManagerScript.Instance.m_ClientNetwork.Send(matchchat, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_MatchChat);

            DateTimeProgress++;
            StartCoroutine(NextChat());
            return;

        }
        else if (name == "选择")
        {
            // Builds numbered option labels and appends the cost for types 2 and 3, such as
            // "2.text(50金币)". The option handlers are attached here, and the increment at the end
            // moves progress past this entry.
            ManagerScript.Instance.m_MovieChat.SelectMode();
            string size = (string)DateTimeData[DateTimeProgress]["s"];
            string score = (string)DateTimeData[DateTimeProgress]["score"];
            JsonData size_data = JsonMapper.ToObject(size);
            JsonData score_data = JsonMapper.ToObject(score);
            string[] care = new string[size_data.Count];
            for (int i = 0; i < size_data.Count; i++)
            {
                if ((int)score_data[i]["type"] == 2)
                {
                    care[i] = string.Format("{0}.{1}({2}金币)", i + 1, (string)size_data[i], (int)score_data[i]["value"]);
                }
                else if ((int)score_data[i]["type"] == 3)
                {
                    care[i] = string.Format("{0}.{1}({2}宝石)", i + 1, (string)size_data[i], (int)score_data[i]["value"]);
                }
                else
                {
                    care[i] = string.Format("{0}.{1}", i + 1, (string)size_data[i]);
                }
            }
            ManagerScript.Instance.m_MovieChat.SetMovieChat(name, chat, care);
            ManagerScript.Instance.m_MovieChat.SetShow(false, true);
            ManagerScript.Instance.m_MovieChat.Option1_Event += new MovieChat.OnClickNext(Options1);
            ManagerScript.Instance.m_MovieChat.Option2_Event += new MovieChat.OnClickNext(Options2);
            ManagerScript.Instance.m_MovieChat.Option3_Event += new MovieChat.OnClickNext(Options3);
        }
        else if (name == "回复")
        {
            string size = (string)DateTimeData[DateTimeProgress]["s"];
            JsonData size_data = JsonMapper.ToObject(size);
            // An empty reply text for the chosen branch skips the entry without showing it.
            if ((string)size_data[SelectNum] == string.Empty)
            {
                DateTimeProgress++;
                StartCoroutine(NextChat());
                return;
            }
            ManagerScript.Instance.m_MovieChat.SetMovieChat(chat, (string)size_data[SelectNum]);
            ManagerScript.Instance.m_MovieChat.SetShow(true, false);

            // For replies, p is either empty or a JSON array with one picture per branch.
            string pic_data = (string)DateTimeData[DateTimeProgress]["p"];
            if (pic_data != string.Empty)
            {
                JsonData pic_jsondata = JsonMapper.ToObject(pic_data);
                if ((string)pic_jsondata[SelectNum] != string.Empty)
                {
                    StartCoroutine("SetPhoto", (string)pic_jsondata[SelectNum]);
                }
            }
        }
        else
        {
            ManagerScript.Instance.m_MovieChat.SetMovieChat(name, chat);
            ManagerScript.Instance.m_MovieChat.SetShow(true, false);
            if (pic != string.Empty)
            {
                StartCoroutine("SetPhoto", pic);
            }
            
        }
        // Every displayed entry advances here, so the next click shows the following entry.
        DateTimeProgress++;
    }
    /// <summary>
    /// Loads the texture and waits frame by frame until the callback sets isload. It then fills
    /// Photo1 first, then Photo2 while Photo1 hides, then Photo1 again while Photo2 hides,
    /// alternating after that.
    /// </summary>
    IEnumerator SetPhoto(string pic)
    {
        //载入图片
        bool isload = false;
        UIResourceLoadMgr.LoadAsset_Texture((string)pic, (o) =>
        {
            mTexture = o as Texture;
            isload = true;
        }, null);
        while (!isload)
        {
            yield return null;
        }     
        
        //  0 左侧第一个
        //  1 右侧
        //  2 左侧第二个
        if (PhotoNum == 0)
        {
            if (!Photo1Ani.enabled)
            {
                Photo1Ani.enabled = true;
            }
            Photo1.texture = mTexture;
            PhotoNum = 1;
            Photo1Ani.Play("ShowPhoto");
        }
        else if (PhotoNum == 1)
        {
            if (!Photo2Ani.enabled)
            {
                Photo2Ani.enabled = true;
            }
            Photo2.texture = mTexture;
            PhotoNum = 2;
            Photo1Ani.Play("HidePhoto");
            Photo2Ani.Play("ShowPhoto");
        }
        else if (PhotoNum == 2)
        {
            Photo1.texture = mTexture;
            PhotoNum = 1;
            Photo1Ani.Play("ShowPhoto");
            Photo2Ani.Play("HidePhoto");
        }
    }

    /// <summary>
    /// Resumes the background music paused in Start, shows the main UI, unlocks scrolling and
    /// unsubscribes from clicks. It then shows pending unlock effects and advances the guide at
    /// step 58 or block 1.
    /// </summary>
    void OnDestroy()
    {
      if(MainAudioSources.Instance!=null)
        {
            MainAudioSources.Instance._backSouce.Play();
        }

        GameMain.Instance.ShowUI();
        ScrollBtns.Instance.bIsLock = false;
        ManagerScript.Instance.m_MovieChat.Next_Event -= new MovieChat.OnClickNext(ShowNextChat);
        if (Commons.Instance.D_GetUnlockEffect == null && Commons.Instance.List_UnLock.Count > 0)
        {
            Commons.Instance.CreateGetUnlock();
        }

        //引导作用
        if (Commons.Instance.byGuideStep == 58)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        if (Commons.Instance.GuideCanvasScript != null && Commons.Instance.GuideCanvasScript.byWitchBlock == 1)
        {
            Commons.Instance.GuideCanvasScript.NextStep();           
        }
    }
}
