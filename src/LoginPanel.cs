/*
 * Controls the login screen. Start wires an optional port input, the forget-password event and the
 * user-agreement button, and shows the app version without its last segment. MainInTo and
 * QuickLogin read the saved loginMode: 0 shows element 0, while any other value shows element 1 or
 * logs in directly through LoginCtr's static state. The login and register/recovery views are
 * created lazily inside one shared LoginGroup prefab. Logins are refused until Commons has a
 * non-empty VipTime list, and quick login also requires the agreement toggle.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Events;


public class LoginPanel : MonoBehaviour
{
    public GetElement mGetElement;

    private GameObject mLoginGroup;
    private GetElement mLoginGroupElem;

    private GameObject mLogin;
    private LoginCtr mLoginCtr;

    private GameObject mRegister;
    private RegisterCtr mRegisterCtr;

    /// <summary>
    /// Each opener reassigns this before LoadLoginGroup. The close button's listener is added once
    /// and invokes whichever delegate is current.
    /// </summary>
    private CloseDelegate mCloseDelegate;

    /// <summary>
    /// Debounce for the visitor button. It is reset 3 seconds later by CanLogin, which Invoke calls
    /// by its name string.
    /// </summary>
    private bool bCanLogin = true;
    GameObject mUserPactObj;

    // Use this for initialization
    void Start()
    {
        if (!mGetElement)
        {
            mGetElement = transform.GetComponent<GetElement>();
        }
        RectTransform rect = mGetElement.getRectTransform(1);
        if (rect.gameObject.activeSelf)
        {
            // The listener is attached only if the port field is active at Start. Non-empty text
            // is parsed with int.Parse, so non-numeric input throws inside the listener.
            rect.GetComponent<InputField>().onValueChanged.AddListener((string value) =>
            {

                if (!string.IsNullOrEmpty(value))
                {
                    LoginCtr.serverport = int.Parse(value);
                }
            });
        }

        Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.LoginOpenForgetView, OpenForgetView);

        string curVersion = CurrentBundleVersion.version;
        
        if (SceneChangeDebug.m_instance.isTestMode)
            mGetElement.getText(1).text = SceneChangeDebug.m_instance.VerStr + "_ver:"+ curVersion.Substring(0, curVersion.LastIndexOf("."));
        else
            mGetElement.getText(1).text = "ver:" + curVersion.Substring(0, curVersion.LastIndexOf("."));

        mGetElement.getButton(0).onClick.AddListener(OnClickUserPact);
    }
    /// <summary>
    /// Removes the listener added in Start so the event manager does not keep calling a destroyed
    /// panel.
    /// </summary>
    private void OnDestroy()
    {
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.LoginOpenForgetView, OpenForgetView);
    }
    /// <summary>
    /// Mode 0 shows element 0. Any other mode shows element 1 with the saved player name, and the
    /// name label is hidden when the name is empty.
    /// </summary>
    public void MainInTo()
    {
        LoginMode mode = (LoginMode)PlayerPrefs.GetInt("loginMode");

        if ((int)mode == 0)
        {
            mGetElement.getGameObject(0).SetActive(true);
            mGetElement.getGameObject(1).SetActive(false);
        }
        else
        {
            mGetElement.getGameObject(0).SetActive(false);
            mGetElement.getGameObject(1).SetActive(true);
            string playerName = PlayerPrefs.GetString("playerName");
            if (playerName.Equals(string.Empty))
            {
                mGetElement.getText(0).gameObject.SetActive(false);
            }
            else
            {
                mGetElement.getText(0).text = "当前账户:" + PlayerPrefs.GetString("playerName");
            }

        }
    }


    /// <summary>
    /// If the VipTime list is empty, a fetch starts once, guarded by bIsGetVip, and this call
    /// returns; the player must tap again. In account mode with an empty saved account or password,
    /// the mode falls through to visitor login. Mode values other than 0, account and visitor do
    /// nothing.
    /// </summary>
    public void QuickLogin()
    {
        if(Commons.Instance!=null&& Commons.Instance.VipTime!=null&& Commons.Instance.VipTime.Count == 0)
        {
            if (!Commons.Instance.bIsGetVip)
            {
                StartCoroutine(Commons.Instance.GetVipTime());
            }
            return;
        }
        if (!mGetElement.getRectTransform(0).GetComponent<Toggle>().isOn)
        {
            SystemMessage.Instance.Set_SureButtonName("确定"); 
            SystemMessage.Instance.SetMessage("提示", "请先确认用户协议", string.Empty, null, null, false);
            return;
        }
        LoginMode mode = (LoginMode)PlayerPrefs.GetInt("loginMode");
        if ((int)mode == 0)
        {
            mGetElement.getGameObject(0).SetActive(true);
            mGetElement.getGameObject(1).SetActive(false);
        }
        else if (mode == LoginMode.account)
        {
            string account = PlayerPrefs.GetString("loginAccount");
            string password = PlayerPrefs.GetString("loginPassWord");
            if (account.Equals(string.Empty) || password.Equals(string.Empty))
            {
                Debug.Log("本地缓存的账号或者密码为空！ account:" + account);
                mode = LoginMode.visitor;
            }
            else
            {
                LoginCtr.SetAccountPassword(LoginMode.account, account, password);
                LoginCtr.LoginAccount();
                return;
            }
        }

        if (mode == LoginMode.visitor)
        {
            LoginCtr.SetAccountPassword(LoginMode.visitor, null, null);
            LoginCtr.LoginAccount();
        }
    }
    void CanLogin()
    {
        bCanLogin = true;
    }
    /// <summary>
    /// Uses the same VipTime gate as QuickLogin but skips the agreement check and the saved mode.
    /// </summary>
    public void OnClickVisitor()
    {
        if (Commons.Instance != null && Commons.Instance.VipTime != null && Commons.Instance.VipTime.Count == 0)
        {
            if (!Commons.Instance.bIsGetVip)
            {
                StartCoroutine(Commons.Instance.GetVipTime());
            }
            return;
        }
        if (bCanLogin)
        {
            bCanLogin = false;
            Invoke("CanLogin", 3);
            LoginCtr.SetAccountPassword(LoginMode.visitor, null, null);
            LoginCtr.LoginAccount();
        }
    }
    /// <summary>
    /// Resets the saved mode and name so later MainInTo calls show element 0.
    /// </summary>
    public void ChangeAccount()
    {
        PlayerPrefs.SetInt("loginMode", 0);
        PlayerPrefs.SetString("playerName", string.Empty);
        mGetElement.getGameObject(0).SetActive(true);
        mGetElement.getGameObject(1).SetActive(false);
    }

    /// <summary>
    /// The LoginGroup is instantiated on first use with its close listener; afterwards it is only
    /// reactivated.
    /// </summary>
    public void LoadLoginGroup()
    {
        if (!mLoginGroup)
        {
            mLoginGroup = Instantiate<GameObject>(Resources.Load("Login/LoginGroup") as GameObject);
            mLoginGroup.transform.SetParent(transform, false);
            mLoginGroupElem = mLoginGroup.GetComponent<GetElement>();
            mLoginGroupElem.getButton(0).onClick.AddListener(() =>
            {
                mCloseDelegate();
            });
        }
        else
        {
            mLoginGroup.SetActive(true);
        }
    }

    /// <summary>
    /// Closing returns to element 0. The register view is hidden because both views share the
    /// group, and sibling index 0 puts the login view first among the group's children.
    /// </summary>
    public void OnClickAccountLogin()
    {
        mGetElement.getGameObject(0).SetActive(false);

        mCloseDelegate = () =>
        {
            mLoginGroup.SetActive(false);
            mGetElement.getGameObject(0).SetActive(true);

            return;
        };

        LoadLoginGroup();

        if (!mLogin)
        {
            mLogin = Instantiate<GameObject>(Resources.Load("Login/login") as GameObject);
            mLogin.transform.SetParent(mLoginGroup.transform, false);
            mLogin.transform.SetSiblingIndex(0);
            mLoginCtr = mLogin.GetComponent<LoginCtr>();
        }
        else
        {
            mLogin.SetActive(true);
        }
        mLoginCtr.OpenView();

        mLoginGroupElem.getText(0).text = "账号登录";

        if (mRegister && mRegister.activeSelf)
        {
            mRegister.SetActive(false);
        }
    }
    /// <summary>
    /// The forget-password event opens the register view in recovery mode.
    /// </summary>
    void OpenForgetView(params object[] obj)
    {
        OnClickRegister(false);
    }
    /// <summary>
    /// 注册账号
    /// </summary>
    public void OnClickRegister(bool isRegis)
    {
        // isRegis true opens registration, and closing returns to element 0. false opens password
        // recovery, and closing returns to the account login view.
        mGetElement.getGameObject(0).SetActive(false);

        mCloseDelegate = () =>
        {
            if (isRegis)
            {
                mLoginGroup.SetActive(false);
                mGetElement.getGameObject(0).SetActive(true);
            }
            else
            {
                OnClickAccountLogin();
            }
            return;
        };

        LoadLoginGroup();
        if (isRegis)
        {
            mLoginGroupElem.getText(0).text = "注册账号";
        }
        else
        {
            mLoginGroupElem.getText(0).text = "找回您的密码";
        }
        if (!mRegister)
        {
            mRegister = Instantiate<GameObject>(Resources.Load("Login/register") as GameObject);
            mRegister.transform.SetParent(mLoginGroup.transform, false);
            mRegister.transform.SetSiblingIndex(0);
            mRegisterCtr = mRegister.GetComponent<RegisterCtr>();
        }
        else
        {
            mRegister.SetActive(true);
        }
        mRegisterCtr.OpenView(isRegis);

        if (mLogin && mLogin.activeSelf)
        {
            mLogin.SetActive(false);
        }
    }

    /// <summary>
    /// An empty value passes; a non-empty one must satisfy Util.PhoneRegex. CheckPassWord follows
    /// the same rule with Util.PassWordRegex.
    /// </summary>
    private bool CheckAccount(string value)
    {
        if (!value.Equals(string.Empty) && !Util.PhoneRegex(value))
        {
            return false;
        }

        return true;
    }

    private bool CheckPassWord(string value)
    {
        if (!value.Equals(string.Empty) && !Util.PassWordRegex(value))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The agreement panel is loaded on first use. Its button ticks the agreement toggle that
    /// QuickLogin checks and hides the panel.
    /// </summary>
    public void OnClickUserPact()
    {
        if (!mUserPactObj)
        {
            UIResourceLoadMgr.LoadUIPanel("UIUserPact", (o, args) =>
            {
                mUserPactObj = o as GameObject;
                mUserPactObj.transform.SetParent(transform, false);
                GetElement ChipCoin_GetElement = mUserPactObj.GetComponent<GetElement>();
                ChipCoin_GetElement.getButton(0).onClick.AddListener(() =>
                {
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

    private delegate void CloseDelegate();
}

/// <summary>
/// Pairs a code string with a country name.
/// </summary>
internal struct CountryCode
{
    public string code;
    public string country;
    public CountryCode(string code, string country)
    {
        this.code = code;
        this.country = country;
    }
}
