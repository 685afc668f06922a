/*
 * Sends the player's comment. A click queues the input text and checks it against blocked words
 * from the local shield_font table. A blocked text is shown locally only; any other text is posted
 * and shown when the reply arrives. In both cases the input is cleared and sending stays locked
 * until bWaitRecan has been set and 5 seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Mono.Data.Sqlite;
using System.Data;

public class WordSendBtn : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;
    private float f_timer = 0f;
    private bool b_canSend = true;
    #region Mono
    void Start()
    {

    }

    void Update()
    {
        ComputeReCan();
    }
	
	public void OnPointerClick(PointerEventData eventData)
    {
        // Ignores clicks while locked or when the input is empty.
        if (!b_canSend || WordCanvas.Instance._inputField.text.Length == 0)
        {
            return;
        }
            
        // Queued before the check so both branches can show it; NotAllowWord returns true when a
        // blocked word is found.
        WordCanvas.Instance.listPlayerWord.Add(WordCanvas.Instance._inputField.text);
        if (NotAllowWord(WordCanvas.Instance._inputField.text))
        {
            WordCanvas.Instance.NewCreateSendMes();
            //开始计时
            WordCanvas.Instance.bWaitRecan = true;
        }
        else
        {
            //若发送成功，则发送文字内容
            RequestHttp.data.Clear();
            // Form fields: video name, current movie time and the text.
            RequestHttp.data.Add("video_name", WordCanvas.Instance.GetVideoName);
            RequestHttp.data.Add("time", ManagerScript.Instance.m_PlayMovie.GetMovieTime().ToString());
            RequestHttp.data.Add("content", WordCanvas.Instance._inputField.text);
            StartCoroutine(RequestHttp.Post(CurrentBundleVersion.webServerIp + "barrage"+ "/" + "?sign=" + Util.CreatSign(), SendCallBack));
        }

        WordCanvas.Instance._inputField.text = string.Empty;
        b_canSend = false;
    }

    private void SendCallBack(string text)
    {

        WordCanvas.Instance.NewCreateSendMes();
        //开始计时
        WordCanvas.Instance.bWaitRecan = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
		_animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
    #endregion

    #region BtnMethod
    public void Click()
    {

    }
    //处理重复发送
    public void ComputeReCan()
    {
        // The timer counts only while bWaitRecan is set, then unlocks and resets.
        if(WordCanvas.Instance.bWaitRecan)
        {
            f_timer += Time.deltaTime;
            if (f_timer >= 5f)
            {
                b_canSend = true;
                f_timer = 0;
                WordCanvas.Instance.bWaitRecan = false;
            }

        }

    }
    //关键词屏蔽
    public bool NotAllowWord(string content)
    {
  
        // Any non-empty name contained in the text counts as a match.
        SqliteDataReader reader = SqLiteConnector.Instance.ExecuteQuery("select * from shield_font");
        while (reader.Read())
        {
            string tempName = reader.GetString(reader.GetOrdinal("name"));
            if (tempName != string.Empty && content.Contains(tempName))
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
