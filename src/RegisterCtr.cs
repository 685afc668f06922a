/*
 * Drives a phone-number form with three modes: register, reset password, or bind (isBding). Awake
 * wires the input listeners, which validate phone and password as editing ends and keep a single
 * error line tracked by curErrorState. The code button starts a 60-second countdown and posts the
 * number to pollcode.php. OnEnable resumes that countdown if the form is reopened early. Submit
 * validates the fields, then posts to register.php or password.php, and the reply code picks a
 * message or a login. OpenView sets the mode before submit; isBding must be set before Awake,
 * because it decides whether the agreement button gets a listener.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utility;

public class RegisterCtr : MonoBehaviour
{
    /// <summary>
    /// Bind mode. It overrides the register/reset choice for the button label, the request type,
    /// the agreement check and the success handling.
    /// </summary>
    public bool isBding = false;

    private bool m_isRegis = false;//是否是注册方式。true--注册并登录;false--重置密验并登录
    public clockShow mclockShow;
    /// <summary>
    /// True while a code countdown runs. It blocks new code requests and makes
    /// SetIdentifyingBtnState do nothing.
    /// </summary>
    private bool isSend = false;

    private GameObject mCountryCodeGroup;
    /// <summary>
    /// Default country code, used when the country field is left empty and whenever the form is
    /// enabled.
    /// </summary>
    private string initCountryCode = "886";
    /// <summary>
    /// Array order is the order of entries in the country picker. Entry 0 reuses the picker's
    /// sample item instead of a clone.
    /// </summary>
    private CountryCode[] mCountryCodes = new CountryCode[]
    {
        new CountryCode("886", "中国台湾"),
        new CountryCode("86", "中国"),
        new CountryCode("65", "新加坡"),
        new CountryCode("60", "马来西亚"),
        new CountryCode("66", "泰国"),
        new CountryCode("852", "中国香港"),
        new CountryCode("853", "中国澳门")
    };

    /// <summary>
    /// Real time of the last code request. Zero means no request yet, so OnEnable skips resuming
    /// the countdown.
    /// </summary>
    private float prealtimeSinceStartup = 0;
    private Text errorTips;

    /// <summary>
    /// Records which check produced the current error text, so that edits clear only the message
    /// they relate to.
    /// </summary>
    private enum ErrorState
    {
        unKnow = -1,
        account = 0,
        password,
        identifying,
        accountAndPassword,
    }
    private ErrorState curErrorState = ErrorState.unKnow;

    private GameObject mUserPactObj;

    public GetElement mGetElement;
    InputField accountInput, countryInput, passWordInput, identifyingInput;

    void Awake()
    {
        if (!mGetElement)
        {
            mGetElement = this.transform.GetComponent<GetElement>();
        }
        // GetElement slots used here: text 0 is the error line; buttons 0, 1 and 2 are submit,
        // get-code and country; objects 0, 1, 2 and 5 hold the account, code, password and country
        // fields.
        errorTips = mGetElement.getText(0);
        mGetElement.getButton(0).onClick.AddListener(OnClickRegister);
        mGetElement.getButton(1).onClick.AddListener(OnClickGetIdentifying);

        accountInput = mGetElement.getGameObject(0).GetComponent<InputField>();
        identifyingInput = mGetElement.getGameObject(1).GetComponent<InputField>();
        passWordInput = mGetElement.getGameObject(2).GetComponent<InputField>();
        countryInput = mGetElement.getGameObject(5).GetComponent<InputField>();
        // Strips every "+" and adds exactly one back: "++86" becomes "+86". An empty entry falls
        // back to "+886".
        countryInput.onEndEdit.AddListener((value) =>
        {
            if (!value.Equals(string.Empty))
            {
                value = value.Replace("+", string.Empty);
                countryInput.text = "+" + value;
            }
            else
            {
                countryInput.text = "+" + initCountryCode;
            }
        });


        // Typing in the phone field clears only the combined phone/code error. A password error
        // stays.
        accountInput.onValueChanged.AddListener((value) =>
        {
            if (curErrorState == ErrorState.accountAndPassword)
            {
                curErrorState = ErrorState.unKnow;
                errorTips.text = string.Empty;
            }
        });

        // CheckAccount passes an empty value, so an empty field shows no error but still disables
        // the code button. When the phone is valid, the password is rechecked so its error can
        // reappear.
        accountInput.onEndEdit.AddListener((value) =>
        {
            if (!CheckAccount(value))
            {
                curErrorState = ErrorState.accountAndPassword;
                errorTips.text = "*请检查手机号或者验证码是否正确！";
                SetIdentifyingBtnState(false);
            }
            else
            {
                if (!value.Equals(string.Empty))
                {
                    SetIdentifyingBtnState(true);
                }
                else
                {
                    SetIdentifyingBtnState(false);
                }
                if (!CheckPassWord(passWordInput.text))
                {
                    curErrorState = ErrorState.password;
                    errorTips.text = "*密码格式错误，请重新输入";
                }
                else
                {
                    curErrorState = ErrorState.unKnow;
                    errorTips.text = string.Empty;
                }
            }
        });

        // Finishing the code field clears the combined error only if the phone check now passes.
        identifyingInput.onEndEdit.AddListener((value) =>
        {
            if (curErrorState == ErrorState.accountAndPassword)
            {
                if (CheckAccount(accountInput.text))//如果账号正确，则清空错误的提示
                {
                    curErrorState = ErrorState.unKnow;
                    errorTips.text = string.Empty;
                }
            }
        });

        // Typing in the password field blanks the password error text but leaves curErrorState at
        // password.
        passWordInput.onValueChanged.AddListener(value =>
        {
            if (curErrorState != ErrorState.accountAndPassword)
            {
                if (curErrorState == ErrorState.password)
                {
                    errorTips.text = string.Empty;
                }
            }
        });

        passWordInput.onEndEdit.AddListener(value =>
        {
            if (!CheckPassWord(value))
            {
                curErrorState = ErrorState.password;
                errorTips.text = "*密码格式错误，请重新输入";
            }
            else
            {
                if (!CheckAccount(accountInput.text))
                {
                    curErrorState = ErrorState.accountAndPassword;
                    errorTips.text = "*请检查手机号或者验证码是否正确！";
                }
                else
                {
                    curErrorState = ErrorState.unKnow;
                    errorTips.text = string.Empty;
                }

            }
        });


        // Returning '\0' from onValidateInput makes InputField drop the typed character, so only
        // letters and digits enter the password.
        passWordInput.onValidateInput = ((string text, int charIndex, char addedChar) =>
        {
            if (!Util.LetterAndNumber(addedChar.ToString()))//除了字母和数字之外的都不输入
            {
                addedChar = '\0';
            }
            return addedChar;
        });

        mGetElement.getButton(2).onClick.AddListener(OnClickCountryCode);

        // The agreement button is wired only outside bind mode, and isBding is read here during
        // Awake.
        if (!isBding)
        {
            mGetElement.getButton(3).onClick.AddListener(OnClickUserPact);
        }
    }

    /// <summary>
    /// Loads the agreement panel on the first click and parents it beside this form. Its button 0
    /// ticks this form's agreement toggle and hides the panel. Later clicks reactivate the cached
    /// panel.
    /// </summary>
    public void OnClickUserPact()
    {
        if (!mUserPactObj)
        {
            UIResourceLoadMgr.LoadUIPanel("UIUserPact", (o, args) =>
            {
                mUserPactObj = o as GameObject;
                mUserPactObj.transform.SetParent(this.transform.parent, false);
                GetElement mgetElement = mUserPactObj.GetComponent<GetElement>();
                mgetElement.getButton(0).onClick.AddListener(() =>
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

    /// <summary>
    /// Enabled look: land-6 normal with land-7 pressed. Disabled look: land-7 with no pressed
    /// sprite. The highlighted sprite always matches the current image.
    /// </summary>
    private void SetIdentifyingBtnState(bool isOnClick)
    {
        // While a countdown runs, the sprite is left alone so validation can't re-enable the
        // button.
        if (isSend) return;

        if (isOnClick)
        {
            mGetElement.getImage(0).sprite = Resources.Load("Login/land-6", typeof(Sprite)) as Sprite;
            SpriteState ss = new SpriteState();
            ss.highlightedSprite = mGetElement.getImage(0).sprite;
            ss.pressedSprite = Resources.Load("Login/land-7", typeof(Sprite)) as Sprite;
            mGetElement.getButton(1).spriteState = ss;
        }
        else
        {
            mGetElement.getImage(0).sprite = Resources.Load("Login/land-7", typeof(Sprite)) as Sprite;
            SpriteState ss = new SpriteState();
            ss.highlightedSprite = mGetElement.getImage(0).sprite;
            mGetElement.getButton(1).spriteState = ss;
        }
    }

    /// <summary>
    /// Every enable closes the picker, resets the country code, and clears the error line and the
    /// phone, code and password fields. The country field is set only to the default.
    /// </summary>
    void OnEnable()
    {
        if (mCountryCodeGroup && mCountryCodeGroup.activeSelf)
        {
            mCountryCodeGroup.SetActive(false);
        }

        if (countryInput)
        {
            countryInput.text = "+" + initCountryCode;
        }

        // Resumes an unfinished countdown. If the code was requested 20 seconds before reopening,
        // time is 20 and the countdown resumes at 40. At 60 seconds or more, the button shows
        // again.
        if (prealtimeSinceStartup != 0)
        {
            float time = Time.realtimeSinceStartup - prealtimeSinceStartup;
            if (time < 60)
            {
                // Object 3 is shown while the countdown runs and object 4 otherwise.
                mGetElement.getGameObject(3).SetActive(true);
                mGetElement.getGameObject(4).SetActive(false);
                //识别码倒计时
                mclockShow.SetCountdown(60f - time);
                mclockShow.deleParmsEnd = new OptionalVariableParams(ClockEndCall);
                isSend = true;
            }
            else
            {
                mGetElement.getGameObject(3).SetActive(false);
                mGetElement.getGameObject(4).SetActive(true);
                isSend = false;
            }
        }

        mGetElement.getText(0).text = string.Empty;
        mGetElement.getGameObject(0).GetComponent<InputField>().text = string.Empty;
        mGetElement.getGameObject(1).GetComponent<InputField>().text = string.Empty;
        mGetElement.getGameObject(2).GetComponent<InputField>().text = string.Empty;

        // Has no effect while isSend is true.
        SetIdentifyingBtnState(false);
    }

    /// <summary>
    /// Stores the register/reset choice and sets the submit label. In bind mode the label is always
    /// the bind text.
    /// </summary>
    public void OpenView(bool isRegis)
    {
        m_isRegis = isRegis;
        if (!isBding)
        {
            if (isRegis)
            {
                //注册
                mGetElement.getText(1).text = "注册并登录";
            }
            else//重置
            {
                mGetElement.getText(1).text = "重置并登录";
            }
        }
        else
        {
            mGetElement.getText(1).text = "绑定并登录";
        }
    }

    /// <summary>
    /// 检查账号是否正确
    /// 登录错误的时候，提交的需要检查手机输入--输入限制。
    /// </summary>
    private bool CheckAccount(string value)
    {
        // An empty value passes here, so field validation stays quiet on an empty field.
        // OnClickRegister rejects empty input separately.
        if (!value.Equals(string.Empty) && !Util.PhoneRegex(value))
        {
            return false;
        }
        return true;
    }

    private bool CheckPassWord(string value)
    {
        // Same rule as CheckAccount: empty passes and only non-empty text is matched.
        if (!value.Equals(string.Empty) && !Util.PassWordRegex(value))
        {
            return false;
        }
        return true;
    }

    private void OnClickGetIdentifying()
    {
        string account = accountInput.text;
        // Requires a full phone match, so an empty or partial number never sends a code. Repeat
        // clicks during the countdown are ignored.
        if (!Util.PhoneRegex(account) || isSend) return;

        SetIdentifyingBtnState(false);
        mGetElement.getGameObject(3).SetActive(true);
        mGetElement.getGameObject(4).SetActive(false);
        // Saved so OnEnable can work out how much of the 60 seconds is left.
        prealtimeSinceStartup = Time.realtimeSinceStartup;
        //识别码倒计时
        mclockShow.SetCountdown(60);
        mclockShow.deleParmsEnd = new OptionalVariableParams(ClockEndCall);

        string country = countryInput.text;
        // The "+" is removed so only the digits are sent as nationcode.
        country = country.Replace("+", string.Empty);
        // The shared form data is cleared first, so fields from an earlier request aren't sent
        // along.
        RequestHttp.data.Clear();
        RequestHttp.data.Add("nationcode", country);
        RequestHttp.data.Add("mobile", accountInput.text);
        StartCoroutine(RequestHttp.Post(CurrentBundleVersion.loginServerIp + "pollcode.php", SendIdentifyingCallFun));

        isSend = true;
    }

    private void SendIdentifyingCallFun(string info)
    {
        Debug.Log(info);
    }

    /// <summary>
    /// Ends the countdown: unlocks the button, swaps objects 3 and 4 back, and sets the button look
    /// from the current phone validity.
    /// </summary>
    private void ClockEndCall(object[] args)
    {
        isSend = false;
        mGetElement.getGameObject(3).SetActive(false);
        mGetElement.getGameObject(4).SetActive(true);
        SetIdentifyingBtnState(Util.PhoneRegex(accountInput.text));
    }

    /// <summary>
    /// The picker is built on the first click from a prefab. Each entry stores its CountryCode
    /// through setObject so OnClickItem can read the code back. On later clicks the cached picker
    /// reopens with the previous choice's marker hidden.
    /// </summary>
    private void OnClickCountryCode()
    {
        if (!mCountryCodeGroup)
        {
            mCountryCodeGroup = Instantiate(Resources.Load("Login/choiceCountryCodeGroup")) as GameObject;
            mCountryCodeGroup.transform.SetParent(this.transform, false);

            GetElement mgetElement = mCountryCodeGroup.GetComponent<GetElement>();
            Transform ListContainerTransform = mgetElement.getRectTransform(0);
            GameObject itemSampleObj = mgetElement.getGameObject(0);

            for (int i = 0, imax = mCountryCodes.Length; i < imax; i++)
            {
                CountryCode data = mCountryCodes[i];
                GameObject itemObj;
                if (i == 0)
                {
                    itemObj = itemSampleObj;
                }
                else
                {
                    itemObj = GameObject.Instantiate(itemSampleObj);
                    itemObj.transform.SetParent(ListContainerTransform, false);
                }

                GetElement itemElm = itemObj.GetComponent<GetElement>();
                // itemElm is declared inside the loop, so each listener gets its own entry.
                itemElm.getButton(0).onClick.AddListener(delegate ()
                {
                    OnClickItem(itemElm);
                });
                itemElm.getText(0).text = "+" + data.code + " " + data.country;

                itemElm.setObject(new object[] { data });
            }
        }
        else
        {
            mCountryCodeGroup.SetActive(true);
            if (choiceItemElm)
            {
                choiceItemElm.getGameObject(0).SetActive(false);
            }
        }
    }

    GetElement choiceItemElm = null;
    /// <summary>
    /// Keeps at most one entry marked. It writes "+code" into the country field and closes the
    /// picker.
    /// </summary>
    void OnClickItem(GetElement itemElm)
    {
        if (choiceItemElm)
        {
            choiceItemElm.getGameObject(0).SetActive(false);
        }

        choiceItemElm = itemElm;

        itemElm.getGameObject(0).SetActive(true);
        countryInput.text = "+" + ((CountryCode)itemElm.getObject(0)).code;

        //吧自己也关掉
        mCountryCodeGroup.SetActive(false);
    }

    /// <summary>
    /// Checks run in order: an empty phone or code gives the combined error; then an empty or badly
    /// formed password gives the password error, without changing curErrorState. Register mode
    /// outside binding first shows confirmation dialog object 6, reparented beside this form. Reset
    /// and bind submit directly with true.
    /// </summary>
    void OnClickRegister()
    {
        string account = accountInput.text;
        string password = passWordInput.text;
        string identifying = identifyingInput.text;

        if (account.Equals(string.Empty) || identifying.Equals(string.Empty))
        {
            curErrorState = ErrorState.accountAndPassword;
            errorTips.text = "*请检查手机号或者验证码是否正确！";
            return;
        }

        if (password.Equals(string.Empty) || !Util.PassWordRegex(password))
        {
            errorTips.text = "*密码格式错误，请重新输入";
            return;
        }

        if (!isBding && m_isRegis)
        {
            GameObject obj = mGetElement.getGameObject(6);
            obj.transform.SetParent(this.transform.parent, false);
            obj.SetActive(true);
            ConfirmOrCancelTips mConfirmOrCancelTips = obj.GetComponent<ConfirmOrCancelTips>();
            // Both confirm and cancel lead to SendRegister. The bool the dialog passes becomes
            // istrue and sets the request type.
            ConfirmOrCancelTips.DelegateMethod confirm = SendRegister;
            ConfirmOrCancelTips.DelegateMethod cancel = SendRegister;
            mConfirmOrCancelTips.SetData(confirm, cancel);
        }
        else
        {
            SendRegister(true);
        }
    }

    /// <param name="istrue">伪装账号，限注册时认为是正确的</param>
    void SendRegister(bool istrue)
    {
        // Outside bind mode, nothing is sent until the agreement toggle is on.
        if (!isBding && !mGetElement.getRectTransform(0).GetComponent<Toggle>().isOn)
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "请先确认用户协议", string.Empty, null);
            return;
        }

        string account = accountInput.text;
        string password = passWordInput.text;
        string identifying = identifyingInput.text;

        // Credentials are stored in LoginCtr before the request is sent, whatever the reply turns
        // out to be.
        LoginCtr.SetAccountPassword(LoginMode.account, account, password);

        //重置
        if (!isBding && !m_isRegis)
        {
            // Reset mode (not binding, not register) posts phone, code and new password to
            // password.php.
            RequestHttp.data.Clear();//reset
            RequestHttp.data.Add("mobile", account);
            RequestHttp.data.Add("code", identifying);
            RequestHttp.data.Add("password", password);
            StartCoroutine(RequestHttp.Post(CurrentBundleVersion.loginServerIp + "password.php", SendRegisterCallFun));
        }
        else//注册
        {
            // Type 2 in bind mode, 1 when istrue in register mode, and 0 otherwise.
            int type = 0;
            if (isBding)
            {
                type = 2;
            }
            else if (istrue)
            {
                type = 1;
            }

            RequestHttp.data.Clear();//reset
            RequestHttp.data.Add("type", type.ToString()); //0普通，1伪装
            if (type != 0)
            {
                // The device id is sent only with types 1 and 2.
                RequestHttp.data.Add("mac", Util.GetGUID);
            }
            RequestHttp.data.Add("mobile", account);
            RequestHttp.data.Add("code", identifying);
            RequestHttp.data.Add("password", password);
            StartCoroutine(RequestHttp.Post(CurrentBundleVersion.loginServerIp + "register.php", SendRegisterCallFun));
        }
    }

    /// <summary>
    /// Reply codes: "0" means a wrong code, "-1" means the number is already registered, "-2" means
    /// the guest account is already bound. Any unlisted reply shows nothing.
    /// </summary>
    private void SendRegisterCallFun(string info)
    {
        LogManager.Log("---------------SendRegisterCallFun:" + info);
        if (info.Equals("0"))
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "验证码错误，请检查重新输入！", string.Empty, null);
        }
        else if (info.Equals("-1"))
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "该手机号已被注册！", string.Empty, null);
        }
        else if (info.Equals("-2"))
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "当前游客账号已绑定手机号，请在注册的时不选中绑定游客账号！", string.Empty, null);

        }
        else if (info.Equals("1"))
        {
            // On "1", bind mode shows success, saves the credentials and dispatches ReturnMain.
            // Register and reset log in directly.
            if (isBding)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "绑定成功！", string.Empty, null);
                LoginCtr.SaveAccountAndPassWord();
                EventManager.Instance.DispatchEvent(EventID.ReturnMain);
            }
            else
            {
                LoginCtr.LoginAccount();
            }
        }
    }


}
