/*
 * Fills one chat bubble prefab as a text, voice or time entry and, for voice entries, plays the
 * clip and animates the sound-wave images. SetFrame picks the layout from its type byte. Only a
 * voice frame keeps the voice id, which GetVoice later uses to play the clip, read its length and
 * start a 0.02-second repeating tick that steps through arr_SX until that length has elapsed.
 * GetFrameType reports whether the prefab has a head image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class WXMes : MonoBehaviour
{
    public RawImage _headImg;
    public Image _mesBack;
    public Text _mesText;
    public Text _nameText;
    string str_voiceId;
    float f_ClipLength;
    float f_clipTimer = 0;
    float f_stepTimer = 0;
    byte by_step = 0;
    public Image[] arr_SX;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void SetFrame(byte type, Texture headSprite, string name, string content,string voiceId,float voiceLength,uint stamp)
    {
        // Type 1 is text, 2 is voice and 3 is a time label; any other value leaves the frame
        // untouched.
        switch (type)
        {
            case 1:
                SetMesFrame(headSprite, content, name);
                break;
            case 2:
                SetVoiceFrame(headSprite, voiceId, voiceLength, name);
                break;
            case 3:
                SetTimeFrame(stamp);
                break;
            default:
                break;
        }
    }
    void SetMesFrame(Texture headSprite, string content,string name)
    {
        _headImg.texture = headSprite;
        _mesText.text = content;
        if (_nameText != null)
        {
            _nameText.text = name;
        }
        // The bubble's height follows the text's preferred height plus 50. When the text is
        // narrower than the bubble, both shrink to a single 80-high line: a preferredWidth of 200
        // with a 500-wide bubble gives a 250x80 bubble and 200x80 text.
        _mesBack.rectTransform.sizeDelta = new Vector2(_mesBack.rectTransform.sizeDelta.x, _mesText.preferredHeight + 50);
        if (_mesText.preferredWidth < _mesBack.rectTransform.sizeDelta.x)
        {
            _mesBack.rectTransform.sizeDelta = new Vector2(_mesText.preferredWidth+50, 80);
            _mesText.rectTransform.sizeDelta = new Vector2(_mesText.preferredWidth, 80);
        }
    }
    void SetVoiceFrame(Texture headSprite, string voiceId, float voiceLength,string name)
    {
        _headImg.texture = headSprite;
        str_voiceId = voiceId;
        // Unlike the text frame, the name is set without a null check, so voice prefabs need
        // _nameText assigned.
        _nameText.text = name;
        // Next(0, 4) yields 0 to 3, so the label shows a number from 3 to 6.
        _mesText.text = (3 + WXDragPanel.Instance.TheRand.Next(0, 4)).ToString();
        // Width grows by 2 per unit of length from a base of 180, so a length of 30 gives 240; a
        // length of 105 or more gives a fixed 600.
        if (voiceLength < 105)
        {
            _mesText.rectTransform.sizeDelta = new Vector2(180 + voiceLength*2, _mesText.rectTransform.sizeDelta.y);
        }else{
            _mesText.rectTransform.sizeDelta = new Vector2(600, _mesText.rectTransform.sizeDelta.y);
        }
    }
    void SetTimeFrame(uint timeStamp)
    {
        DateTime curTime = ComputeTime.GetNoralTime(timeStamp.ToString());
        // Only minutes are zero-padded, giving for example 3月8日9:05; hours and days are not
        // padded.
        if (curTime.Minute < 10)
        {
            _mesText.text = curTime.Month + "月" + curTime.Day + "日" + curTime.Hour + ":0" + curTime.Minute;
        }
        else
        {
            _mesText.text = curTime.Month + "月" + curTime.Day + "日" + curTime.Hour + ":" + curTime.Minute;
        }
    }
    public byte GetFrameType()
    {
        if (_headImg == null)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }



#region  播放语音
    /// <summary>
    /// 获得语音资源名字
    /// </summary>
    public string GetVoidName
    {
        get
        {
            return str_voiceId;
        }
    }

	public IEnumerator GetVoice ()
	{
		// The length is read only after Play has finished, so the animation runs for the clip just
		// requested.
		yield return StartCoroutine(ManagerScript.Instance.m_PlayVoice.Play( "VoiceChat/WXVoice/" +GetVoidName));
        f_ClipLength = ManagerScript.Instance.m_PlayVoice.GetClipLeng();
        StartVoiceAni();
    }
    void StartVoiceAni()
    {
        f_clipTimer = 0;
        by_step = 0;
        f_stepTimer = 0;
        // The first tick runs at once; index 0 of arr_SX stays enabled while the rest are hidden.
        InvokeRepeating("Voicing", 0, 0.02f);
        for (int i = 1 ; i < arr_SX.Length ; i++)
        {
            arr_SX[i].enabled = false;
        }
    }
    void Voicing()
    {
       // Time advances by a fixed 0.02 per tick rather than by measured time. About every 0.3
       // seconds (roughly 15 ticks), the next of indices 0 to 2 is shown. On the fourth step, all
       // images but index 0 are hidden and the cycle restarts, so arr_SX needs at least three
       // images.
       f_clipTimer += 0.02f;
       f_stepTimer += 0.02f;
       if (f_stepTimer >= 0.3f)
       {
            if (by_step < 3)
            {
                arr_SX[by_step].enabled = true;
                by_step += 1;
            }else
            {
                by_step = 0;
                for (int i = 1; i < arr_SX.Length; i++)
                {
                    arr_SX[i].enabled = false;
                }
            }
           f_stepTimer = 0;
       }
        // Once the counted time reaches the clip length, the ticks stop and every image is left
        // visible.
        if (f_clipTimer >= f_ClipLength)
	   {
		   CancelInvoke("Voicing");
            for (int i = 0; i < arr_SX.Length; i++)
            {
                arr_SX[i].enabled = true;
            }
	   }
    }
#endregion

}
