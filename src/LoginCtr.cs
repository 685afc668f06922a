/*
 * Account login panel. Start wires the phone and password inputs and the login, forgot-password
 * and user-agreement buttons through GetElement indices. A valid login with the agreement accepted
 * stores the mode and credentials in static fields, and LoginAccount then connects. The static
 * LoginSeverAccount callback starts the heartbeat and the receive coroutine and sends a CTS_Login
 * filled according to the stored mode. Because this state is static, other code can call
 * LoginAccount and SaveAccountAndPassWord without a panel instance, but SetAccountPassword must
 * run first.
 */
using UnityEngine;
using ProtoLogin;
using ProtocolBuffer;
using System;
using UnityEngine.UI;

public class LoginCtr : MonoBehaviour
{
    /// <summary>
    /// Static so the credentials outlive this panel and reach the static connection callback and
    /// SaveAccountAndPassWord.
    /// </summary>
    public static string m_Account = null; 

    public static string m_Password; // 密码


    public static LoginMode m_LoginMode;//登陆方式


    public GetElement mGetElement;

    private WarnTipsPanel mWarnTipsPanel; // 提示面板对象

    private GameObject mUserPactObj = null;//用户协议对象

    private bool bCanLogin = true;


    /// <summary>
    /// Zero means unset; LoginAccount then takes the port from CurrentBundleVersion, and a nonzero
    /// value assigned elsewhere overrides it.
    /// </summary>
    public static int serverport = 0;

    void CanLogin()
    {
        bCanLogin = true;
    }

    // 初始化调用一次 内部的事件
    void Start ()
    { 
        if (mGetElement == null) // 先判断是否有这个脚本
        {
            mGetElement = transform.GetComponent<GetElement>(); // 获取自身的GetElement
        }

        // 获取输入框 并添加监听事件
        InputField account = mGetElement.getGameObject(0).GetComponent<InputField>();
        InputField password = mGetElement.getGameObject(1).GetComponent<InputField>();

        // Any typed character that fails Util.LetterAndNumber is returned as '\0', which
        // InputField does not insert, so the password field keeps only characters that pass that
        // check.
        password.onValidateInput = delegate (string text, int charIndex,char addedChar)
        {
            if (Util.LetterAndNumber(addedChar.ToString()) == false)
                addedChar = '\0';
            return addedChar;
        };

        // 登陆按钮
        mGetElement.getButton(0).onClick.AddListener(delegate ()
        {
            string tx_account = account.text;
            string tx_password = password.text; 

            // All four checks must pass. An empty field or a value failing Util.PhoneRegex or
            // Util.PassWordRegex gives the same warning.
            if (!tx_account.Equals(string.Empty) && !tx_password.Equals(string.Empty) && Util.PhoneRegex(tx_account) && Util.PassWordRegex(tx_password))
            {
                if (bCanLogin)
                {
                    // 检测是否勾选用户协议
                    Toggle userPactToggle = mGetElement.getRectTransform(0).GetComponent<Toggle>();
                    // An unticked agreement stops the login before the throttle engages, so the
                    // user can retry at once after ticking it.
                    if (userPactToggle.isOn == false)
                    {
                        SystemMessage.Instance.Set_SureButtonName("确定");
                        SystemMessage.Instance.SetMessage("提示", "请先确认用户协议", string.Empty, null, null, false);
                        return;
                    }

                    // Blocks further presses for 3 s; CanLogin resets the flag whatever the
                    // connection result.
                    bCanLogin = false;
                    Invoke("CanLogin", 3f);

                    SetAccountPassword(LoginMode.account,tx_account, tx_password);
                    LoginAccount();
                }
            }
            else
            {
                ShowWarnTips("手机号或密码错误,请重新输入");
            }
        });



        // 点击忘记密码的按钮
        mGetElement.getButton(1).onClick.AddListener(delegate ()
        {
            Utility.Singleton<Utility.EventManager>.Instance.DispatchEvent(EventID.LoginOpenForgetView);
        });
      

        // 点击用户协议
        mGetElement.getButton(2).onClick.AddListener(OnClickUserPact);

    }

    /// <summary>
    /// 显示提示
    /// </summary>
    void ShowWarnTips(string str)
    {
        if (!mWarnTipsPanel)
        {
            // The warning panel is created on the first warning and reused afterwards.
            GameObject obj = GameObject.Instantiate(Resources.Load("WarnTips/WarnTipsPanel")) as GameObject;
            obj.transform.SetParent(this.transform, false);
            mWarnTipsPanel = obj.GetComponent<WarnTipsPanel>();            
        }
        
        mWarnTipsPanel.ShowTips(str, transform.childCount);
    }

    void Update ()
    {
	
	}

    #region 连接服务器 发送协议 账号登陆等
    /// <summary>
    /// 打开
    /// </summary>
    public void OpenView()
    {
        mGetElement.getGameObject(0).GetComponent<InputField>().text = string.Empty;
        mGetElement.getGameObject(1).GetComponent<InputField>().text = string.Empty;
    }

    /// <summary>
    /// 设置账号密码
    /// </summary>
    public static void SetAccountPassword(LoginMode mLoginMode, string account = null, string password = null)
    {
        m_LoginMode = mLoginMode;
        m_Account = account;
        m_Password = password;
    }

    /// <summary>
    /// 登陆账号
    /// </summary>
    public static void LoginAccount()
    {
        try
        {
            // The port is resolved once and then cached. Later logins reuse it, so a change to
            // CurrentBundleVersion.serverport takes effect only after serverport is reset to 0.
            if (serverport == 0)
            {
                serverport = CurrentBundleVersion.serverport;
            }
            
            LogManager.Log("-------------------登录的端口号:"+serverport);
            ManagerScript.Instance.m_ClientNetwork.Connect(CurrentBundleVersion.serverip, serverport, LoginSeverAccount);
        }
        catch (Exception ex)
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "连接异常", string.Empty, null, null, false);
            Debug.Log(string.Format("连接异常:{0}", ex));
        }
    }

    /// <summary>
    /// 得到UID
    /// </summary>
    public string GetUID()
    {
        // Appends a number from 0 to 999 to Util.GetGUID (integer Range excludes the maximum); for
        // example, GUID "X" with 42 gives "X42".
        int random=UnityEngine.Random.Range(0,1000);
        return Util.GetGUID+random.ToString();
    }

    /// <summary>
    /// 登录服务器
    /// </summary>
    /// <param name="msg">连接结果</param>
    public static void LoginSeverAccount(string msg)
    {

        if (msg == "success")
        {
            // The agreement flag is saved only after the connection reports success.
            PlayerPrefs.SetInt("userPact", 1);

            // Skips scheduling when Heartbeat is already repeating, so repeated logins keep a
            // single 5 s heartbeat.
            if (!ManagerScript.Instance.IsInvoking("Heartbeat"))
            {
                ManagerScript.Instance.InvokeRepeating("Heartbeat", 5f, 5f);
            }

            ManagerScript.Instance.StartCoroutine(ManagerScript.Instance.m_ClientNetwork.Recv()); // 在当前游戏对象开启协程

            CTS_Login msg_cts_login = new CTS_Login();

            // 按登陆方式填写游客或账号的数据
            if (m_LoginMode == LoginMode.visitor)
            {
                // Visitor logins use Util.GetGUID as their identity and send an empty password.
                msg_cts_login.channel = "internal"; //渠道名字
                msg_cts_login.channel_uid = Util.GetGUID; //唯一标识符
                msg_cts_login.ticket = 0;
                msg_cts_login.uid = 0;//玩家ID
                msg_cts_login.version = CurrentBundleVersion.bundle;
                msg_cts_login.password = string.Empty;
            } 
            else if (m_LoginMode == LoginMode.account)
            {
                // Account logins send the phone number and password stored by SetAccountPassword.
                msg_cts_login.channel = "official"; //渠道名字
                msg_cts_login.channel_uid = m_Account; //唯一标识符
                msg_cts_login.ticket = 0;
                msg_cts_login.uid = 0;//玩家ID
                msg_cts_login.version = CurrentBundleVersion.bundle;
                msg_cts_login.password = m_Password;
            }

            ManagerScript.Instance.m_ClientNetwork.Send(msg_cts_login, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_Login_Request, false);
        }
        else
        {
            // Any other result string is shown as the dialog message text.
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", msg, string.Empty, null, null, false);
        }
    }

    #endregion

    #region 记录账号密码
    /// <summary>
    /// 保存账号密码
    /// </summary>
    public static void SaveAccountAndPassWord()
    {
        // Visitor mode saves only the mode, so credentials saved earlier stay in place.
        if (m_LoginMode != LoginMode.visitor)
        {
            PlayerPrefs.SetString("loginAccount", m_Account);
            PlayerPrefs.SetString("loginPassWord", m_Password);
        }

        PlayerPrefs.SetInt("loginMode",(int)m_LoginMode);        
    }
    #endregion

    #region  用户协议

    /// <summary>
    /// 点击用户协议
    /// </summary>
    public void OnClickUserPact()
    {
        // The agreement panel is loaded through UIResourceLoadMgr on first use, and the cached
        // object is reactivated afterwards.
        if (mUserPactObj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("UIUserPact", delegate (UnityEngine.Object o, object[] args)
            {
                mUserPactObj = o as GameObject;
                // Parented to this panel's parent, so it sits beside this panel in the same
                // container.
                mUserPactObj.transform.SetParent(transform.parent, false);

                GetElement GetE = mUserPactObj.GetComponent<GetElement>();
                GetE.getButton(0).onClick.AddListener(delegate ()
                {
                    // Accepting in the agreement panel ticks the checkbox that the login button
                    // requires, then hides the panel for reuse.
                    mGetElement.getRectTransform(0).GetComponent<Toggle>().isOn = true;
                    mUserPactObj.SetActive(false);
                });
            });
        }
        else
        {
            mUserPactObj.SetActive(true);
        }
    }
    #endregion
}
