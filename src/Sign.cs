/*
 * One day card on the sign-in board. Signs calls InitSign to show the prize icon, amount, day
 * number and double marker, and calls HasSigned to mark the card. The signed image also acts as
 * the flag that turns off the press animation and clicks. A click resyncs the local sign count,
 * reports that today is already signed, or offers a normal sign-in or an ad; these send CTS_SignIn
 * with type 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using ProtoSignIn;
using Utility;
using UnityEngine.EventSystems;

public class Sign : MonoBehaviour,IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;
    public Text _countText;
    public Text _doubleText;
    public Image _signedImg;
    public Image _iconImg;
    public Image _numberBackImg;
    public Text _dayTxt;

    bool b_isDouble = false;

    void Start()
    {
    
    }

    void Update()
    {

    }

    public void Click()
    {
    
    }

    public void OnPointerDown(PointerEventData dataData)
    {
        if (_signedImg.enabled)
            return;
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData dataData)
    {
        if (_signedImg.enabled)
            return;
        _animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData dataData)
    {
        if (_signedImg.enabled)
            return;
        //不是新的一天
        if (GameMain.m_RoleData.BinaryData.SigninActivity == 1)
        {
            // PlayerPrefs SignCount holds SigninCount as it was when this client last sent a
            // sign-in. If it differs now, the card for the current count is marked instead of
            // showing a message: stored 2 with SigninCount 3 marks arr_signs[2] and stores 3.
            if (PlayerPrefs.GetInt("SignCount") != GameMain.m_RoleData.BinaryData.SigninCount)
            {
                SignCanvas.Instance.SignsScript.arr_signs[GameMain.m_RoleData.BinaryData.SigninCount - 1].HasSigned();
                PlayerPrefs.SetInt("SignCount", GameMain.m_RoleData.BinaryData.SigninCount);
            }
            else
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("签到", "今天已经签到过了哟～", "", new SystemMsgHandler(HasSign));
                MainAudioSources.Instance.PlayEffectSound(eButtons.close);
            }
        }
        else
        {
            SystemMessage.Instance.Set_SureButtonName("普通签到");
            SystemMessage.Instance.Set_CancleButtonName("看广告双倍");
            // The cancel button is relabelled as the ad option, so choosing it starts the ad path
            // through Vedio.
            SystemMessage.Instance.SetMessage("签到", "选择你希望的签到方式", "", new SystemMsgHandler(NormalSign), new SystemMsgHandler(Vedio),null,true,true);
            MainAudioSources.Instance.PlayEffectSound(eButtons.botton);
        }
    }

    public void InitSign(string icon, int count, byte isDouble, byte day)
    {
        if (isDouble == 1)
        {
            _doubleText.enabled = true;
            b_isDouble = true;
        }
        else
        {
            b_isDouble = false;
            _doubleText.enabled = false;
        }

        UIResourceLoadMgr.LoadAsset_Sprite(icon, null, _iconImg);

        // A prize count of 1 hides the number and its backing image.
        if (count == 1)
        {
            _countText.enabled = false;
            _numberBackImg.enabled = false;
        }
        else
        {
            _countText.text = count.ToString();
            _countText.enabled = true;
            _numberBackImg.enabled = true;
        }

        _dayTxt.text = "第" + day + "天";
    }

    public void HasSigned()
    {
        _signedImg.enabled = true;
    }

    public void Vedio()
    {
        // Removing before adding keeps a single registration however often an ad is requested.
        EventManager.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);
        EventManager.Instance.AddEventListener(EventID.AdShow, SendVedioToServer);
        AdMgr.Instance.ShowAd(AdsSeat.unKnow);
    }

    void OnDisable()
    {
        // Dropping the listener here means an ad finishing after the board is disabled sends
        // nothing.
        EventManager.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);
    }

    public void SendVedioToServer(object[] obj)
    {
        // The listener removes itself, so later AdShow events do not send the sign-in again.
        EventManager.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);
        CTS_SignIn cts = new CTS_SignIn();
        cts.type = 1;
        ManagerScript.Instance.m_ClientNetwork.Send(cts, (byte)Network_Cmd.Signin, (byte)Network_Signin.CTS_SignIn, false);
        TalkingDataCtr.Instance.GuangGao();
        PlayerPrefs.SetInt("SignCount", GameMain.m_RoleData.BinaryData.SigninCount); 
    }

    public void NormalSign()
    {
        CTS_SignIn cts = new CTS_SignIn();
        cts.type = 0;
        ManagerScript.Instance.m_ClientNetwork.Send(cts, (byte)Network_Cmd.Signin, (byte)Network_Signin.CTS_SignIn, false);
        PlayerPrefs.SetInt("SignCount", GameMain.m_RoleData.BinaryData.SigninCount);
    }

    void HasSign()
    {
    }

    public bool IsDouble { get { return b_isDouble; } }
}
