/*
 * Runs the call screen's animation and sequencing from Update. StartMovePhoneHead is a coroutine
 * that marks PhonePanel as moving, hides it, waits for SetHeadIcon to load the head texture, and
 * then arms MovePhoneHead. MovePhoneHead flies the head from the tapped button to its resting
 * place over half a second. On arrival it clears the moving flag and starts WordLoop. WordLoop
 * animates the status text and a particle sweep in two-second rounds, plays ring, pickup and voice
 * clips by round, and on the fourth round opens the next panel for the chosen contact.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PhoneCallPanel : MonoBehaviour
{
    public GameObject _callHeadObj;
    public Transform TopImg;
    public Transform DownImg;

    public Text _wordTipText;
    public RawImage _headImg;
    

    public Transform particlTrans;

    /// <summary>
    /// This is the contact chosen by PhoneCallBtn; 0 is the girl and other values are the help
    /// contact. It decides the voice clip and the panel opened at the end of the call.
    /// </summary>
    public byte bySelectWitch;
    /// <summary>
    /// Length of the next prefix of str_wordContent to show. StartWordLoop sets it to 4 before it
    /// is first used.
    /// </summary>
    byte by_witchWord = 2;
    public CanvasGroup HeadCG;

    bool b_isMovePhone;
    float f_moveTimer;

    Vector3 headObjOriPos;
    Vector3 headObjTarPos;

    bool b_wordTipLoop;
    float f_wordLoopTimer;
    float f_waitLoopTimer;
    string str_wordContent;
    /// <summary>
    /// Count of finished two-second rounds since the call started; StartMovePhoneHead resets it to
    /// 0.
    /// </summary>
    byte by_playNumber;
	void Start () {
	
	}
	void Update () {
        MovePhoneHead();
        WordLoop();
	}
    void MovePhoneHead()
    {
        if (b_isMovePhone)
        {          
            // Doubling deltaTime makes the move last 0.5 s. Lerp clamps, so the frame that
            // overshoots 1 lands exactly on every target.
            f_moveTimer += Time.deltaTime*2f;
            _callHeadObj.transform.localPosition = new Vector3(Mathf.Lerp(headObjOriPos.x, headObjTarPos.x, f_moveTimer), Mathf.Lerp(headObjOriPos.y, headObjTarPos.y, f_moveTimer), 0f);
            _callHeadObj.transform.localScale = new Vector3(Mathf.Lerp(1f, 1.3f, f_moveTimer), Mathf.Lerp(1f, 1.3f, f_moveTimer), 0f);
            _callHeadObj.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(8f, 0, f_moveTimer));
            HeadCG.alpha = Mathf.Lerp(0f, 1f, f_moveTimer);
            // The top and bottom images swap places, 218 to -218 and back, and cross at the
            // halfway point.
            TopImg.localPosition = new Vector3(0f, Mathf.Lerp(218f, -218f, f_moveTimer), 0f);
            DownImg.localPosition = new Vector3(0f, Mathf.Lerp(-218f, 218f, f_moveTimer), 0f);
            if (f_moveTimer >= 1f)
            {
                // Clearing bIsMoving re-enables the phone buttons, which return early while it is
                // set.
                PhonePanel.Instance.bIsMoving = false;
                b_isMovePhone = false;
                StartWordLoop();              
            }         
        }   
    }

    public IEnumerator StartMovePhoneHead(byte witch, Vector3 headPos)
    {
        PhonePanel.Instance.bIsMoving = true;
        // The phone panel stays invisible while the head texture loads.
        PhonePanel.Instance._CanvasGroup.alpha = 0f;
        yield return StartCoroutine(SetHeadIcon(witch));
        
        b_isMovePhone = true;
        f_moveTimer = 0f;
        // The target is read before the head is moved, so the head's current local position
        // becomes its resting place. The origin is the button's world position, read back as
        // localPosition so it is in the same space as the target.
        headObjTarPos = _callHeadObj.transform.localPosition;
        _callHeadObj.transform.position = headPos;
        _callHeadObj.transform.localScale = Vector3.one;
        _callHeadObj.transform.localEulerAngles = new Vector3(0, 0, 8f);
        headObjOriPos = _callHeadObj.transform.localPosition;
        _wordTipText.text = string.Empty;
        by_playNumber = 0;

    }

    void StartWordLoop()
    {
        b_wordTipLoop = true;
        f_wordLoopTimer = 0f;
        f_waitLoopTimer = 0f;
        // The content is a three-character word followed by four marks. The text starts on the
        // bare word, and WordLoop then reveals prefixes of 4 to 7 characters.
        str_wordContent = "接通中。。。。";
        _wordTipText.text = "接通中";
        by_witchWord = 4;
        PlayPhoneSound("VoiceChat/phone");
    }
    void WordLoop()
    {
        if (b_wordTipLoop)
        {
            // Halving deltaTime gives two-second rounds, and the particle sweeps from -800 to 800
            // across each round.
            f_waitLoopTimer += Time.deltaTime/2f;
            particlTrans.localPosition = new Vector3(Mathf.Lerp(-800f, 800f, f_waitLoopTimer), 0f, 0f);
            // One more character appears every quarter second. The by_witchWord < 8 bound stops at
            // the full 7 characters, which keeps Substring inside the string.
            f_wordLoopTimer += Time.deltaTime*4f;
            if (f_wordLoopTimer >= 1f && by_witchWord < 8)
            {
                f_wordLoopTimer = 0f;
                _wordTipText.text = str_wordContent.Substring(0, by_witchWord);
                by_witchWord++;
            }
            // At the end of each round the reveal restarts from the three-character word. Setting
            // f_wordLoopTimer to 1 makes the next frame show it at once. Traced timing: rings at
            // 0, 2 and 4 s, pickup at 4 s, voice at 6 s, next panel at 8 s. Later rounds only
            // cycle the text.
            if (f_waitLoopTimer >= 1f)
            {
                if (by_playNumber < 2)
                {
                    PlayPhoneSound("VoiceChat/phone");      
                }
                by_witchWord = 3;
                by_playNumber++;
                f_waitLoopTimer = 0f;
                f_wordLoopTimer = 1f;
                if (by_playNumber == 2)
                {
                    PlayPhoneSound("VoiceChat/pickup");                  
                }
                else if (by_playNumber == 3)
                {
                    // Round three switches the text to the chat word. The voice below plays only
                    // for choice 0.
                    SetWordText();
                    // The clip name is VoiceChat/ followed by 1001 plus the girl order and a
                    // _phone suffix. Girl order 0 uses day thresholds 30 and 67, and other girls
                    // use 20 and 30. For example, order 2 at day 25 gives VoiceChat/1003_phone2.
                    if (PhonePanel.Instance.PhoneCallPanelScript.bySelectWitch == 0)
                    {
                        string str_call = string.Empty;
                        if (Commons.Instance.byGirlOrder == 0)
                        {
                            if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day >= 67)
                            {
                                str_call = string.Format("VoiceChat/{0}", 1001 + Commons.Instance.byGirlOrder + "_phone3");
                            }
                            else if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day >= 30)
                            {
                                str_call = string.Format("VoiceChat/{0}", 1001 + Commons.Instance.byGirlOrder + "_phone2");
                            }
                            else
                            {
                                str_call = string.Format("VoiceChat/{0}",1001 + Commons.Instance.byGirlOrder + "_phone1");
                            }
                        }
                        else
                        {
                            if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day >= 30)
                            {
                                str_call = string.Format("VoiceChat/{0}",1001 + Commons.Instance.byGirlOrder + "_phone3");
                            }
                            else if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day >= 20)
                            {
                                str_call = string.Format("VoiceChat/{0}", 1001 + Commons.Instance.byGirlOrder + "_phone2");
                            }
                            else
                            {
                                str_call = string.Format("VoiceChat/{0}",1001 + Commons.Instance.byGirlOrder + "_phone1");
                            }
                        }                    
                        PlayPhoneSound(str_call);                  
                    }
                }
                else if (by_playNumber == 4)
                {
                    // When no place panel exists, choice 0 loads one, and any other choice shows
                    // help and fades the call panel. When a place panel exists, the call panel
                    // fades, and choice 0 reactivates and fades in the place panel while choice 1
                    // shows help.
                    if (PhonePlaceMainPanel.Instance == null)
                    {
                        if (bySelectWitch == 0)
                        {
                            OpenSelectPlace();
                        }
                        else
                        {
                            HelpCanvas.Instance.StartShow();
                            PhonePanel.Instance.StartAlphaCallPanel();
                            if (PhonePlaceMainPanel.Instance != null)
                                PhonePlaceMainPanel.Instance.PhoneTipPanelSct.NotShowTip();
                        }
                    }
                    else
                    {
                        PhonePanel.Instance.StartAlphaCallPanel();
                        if (bySelectWitch == 0)
                        {
                            PhonePlaceMainPanel.Instance.gameObject.SetActive(true);
                            PhonePlaceMainPanel.Instance.StartAlpha();
                        }
                        else if (bySelectWitch == 1)
                        {
                            HelpCanvas.Instance.StartShow();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sets by_witchWord to 3 so the reveal resumes right after the bare word.
    /// </summary>
    public void SetWordText()
    {                   
        _wordTipText.text = "聊天中";              
        by_witchWord = 3;
        f_moveTimer = 0f;
        str_wordContent = "聊天中。。。。";                
    }
    /// <summary>
    /// Loads the place-choice canvas asynchronously. The callback parents it to the main camera at
    /// unit scale and the origin, the same placement PhoneCallBtn uses for help.
    /// </summary>
    void OpenSelectPlace()
    {
        UIResourceLoadMgr.LoadUIPanel("Phone/PlaceChooseCanvas", delegate(Object o, object[] objs)
        {           
            GameObject obj = o as GameObject;
            obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
        });
    }
    /// <summary>
    /// Loads the head texture into _headImg and yields one frame at a time until the load callback
    /// fires. If the callback never fires, this coroutine and StartMovePhoneHead, which waits on
    /// it, never finish.
    /// </summary>
    public IEnumerator SetHeadIcon(byte witch)
    {
        string str_bundleName = string.Empty;
        if (witch == 0)
        {                   
            // The bundle name is built from 1001 plus the girl order and her Head value; for
            // example, order 0 with Head 3 gives girl1001_zp_3.
            str_bundleName = string.Format("girl{0}_zp_{1}",1001+Commons.Instance.byGirlOrder, GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Head);
            bool isload = false;           
            UIResourceLoadMgr.LoadAsset_Texture(str_bundleName, delegate(object o)
            {               
                isload = true;
            }, _headImg);           
            while (!isload)
            {
                yield return null;
            }                     
        }
        else
        {
            bool isload = false;
            str_bundleName = "phone_jiyoudatu";
            UIResourceLoadMgr.LoadAsset_Texture("phone_jiyoudatu", delegate(object o)
            {
                isload = true;
            }, _headImg);
            
            while (!isload)
            {
                yield return null;
            }
        }
      
    }
    void PlayPhoneSound(string voiceName)
    {       
        // The voice coroutine runs on this component, so Unity stops it if this GameObject is
        // deactivated or destroyed.
        StartCoroutine(ManagerScript.Instance.m_PlayVoice.Play(voiceName));
    }
}
