/*
 * Two login paths share one flow. OnClick logs in on the internal channel with a device-based uid,
 * and OnClickAccount logs in on the official channel with the credentials stored by
 * SetAccountPassword. Each click is throttled for 3 s and connects to the server address from
 * CurrentBundleVersion. On a "success" callback the code starts the 5 s heartbeat, starts the
 * receive coroutine and sends a CTS_Login request.
 */
using UnityEngine;
using ProtoLogin;
using System;
using ProtocolBuffer;

public class LoginButton : MonoBehaviour
{
    private string m_Account; // 账号
    private string m_Password; // 密码

    /// <summary>
    /// Throttle flag: a login click clears it, and CanLogin sets it again three seconds later
    /// whatever the connection outcome.
    /// </summary>
    private bool bCanLogin=true;
    private void CanLogin()
    {
        bCanLogin = true;
    }

    /// <summary>
    /// 换账号
    /// </summary>
    public void ChangeAccount()
    {
        // GetInt returns 0 when the key is missing. Incrementing the saved number changes the uid
        // built in LoginServer (0 becomes 1), so the next internal login presents a different
        // identity.
        int account = PlayerPrefs.GetInt("account");
        PlayerPrefs.SetInt("account", ++account);     
    }

    /// <summary>
    /// 开始登陆
    /// </summary>
    public void OnClick()
    {
        if (bCanLogin)
        {
            bCanLogin = false;
            // Reopens login after 3 s even when Connect throws, so a failed attempt can be
            // retried.
            Invoke("CanLogin", 3f);

            try
            {
                // 连接服务器   IP地址  端口号  回调
                ManagerScript.Instance.m_ClientNetwork.Connect(CurrentBundleVersion.serverip, CurrentBundleVersion.serverport, LoginServer); // 判断链接结果
            }
            catch (Exception ex)
            {
                // Only an exception thrown by Connect itself reaches this message box. Results
                // delivered through the callback are handled in LoginServer.
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "连接异常", string.Empty, null, null, false);

                Debug.Log(string.Format("连接异常:{0}",ex));
      
            }
        }
    }

    /// <summary>
    /// 连接回调 连接服务器 返回结果
    /// </summary>
    /// <param name="msg">连接结果</param>
    public void LoginServer(string msg)
    {
        if (msg == "success")
        {
            // The uid joins the ManagerScript device identifier and the account counter; for
            // example, identifier "ABC" with counter 2 gives "ABC2".
            string uid = ManagerScript.Instance.m_Mac + PlayerPrefs.GetInt("account").ToString();


            // 定时心跳
            if (!ManagerScript.Instance.IsInvoking("Heartbeat"))
            {
                // Guarded by IsInvoking so that repeated logins on the same ManagerScript keep a
                // single 5 s heartbeat schedule.
                ManagerScript.Instance.InvokeRepeating("Heartbeat", 5f, 5f);
            }

            ManagerScript.Instance.StartCoroutine(ManagerScript.Instance.m_ClientNetwork.Recv()); // 在当前游戏对象开启协程


            //-----------------------协议----------------//
            CTS_Login msg_cts_login = new CTS_Login();

            msg_cts_login.channel = "internal"; //渠道名字
            msg_cts_login.channel_uid = uid; //唯一标识符
            msg_cts_login.ticket = 0;
            msg_cts_login.uid = 0;//玩家ID
            msg_cts_login.version = CurrentBundleVersion.bundle;
            // Internal logins send an empty password, so identity rests on channel_uid alone.
            msg_cts_login.password = string.Empty;

            // 发送登陆
            ManagerScript.Instance.m_ClientNetwork.Send(msg_cts_login, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_Login_Request, false);
            //-------------------------------------------//
        }

        else
        {
            Debug.Log("连接服务器无响应!");
        }
    }

    /// <summary>
    /// 登陆账号
    /// </summary>
    public void OnClickAccount()
    {
        if (bCanLogin)
        {
            bCanLogin = false;
            Invoke("CanLogin", 3f);

            try
            {
                // 连接服务器   IP地址  端口号  回调
                ManagerScript.Instance.m_ClientNetwork.Connect(CurrentBundleVersion.serverip, CurrentBundleVersion.serverport, LoginSeverAccount); // 判断链接结果
            }
            catch (Exception ex)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "连接异常", string.Empty, null, null, false);

                Debug.Log(string.Format("连接异常:{0}", ex));

            }
        }       
    }

    /// <summary>
    /// 设置账号密码
    /// </summary>
    public void SetAccountPassword(string account,string password)
    {
        // Must run before OnClickAccount's connection succeeds, because LoginSeverAccount reads
        // these fields when it builds the request.
        m_Account = account;
        m_Password = password;
    }

    /// <summary>
    /// 登陆服务器
    /// </summary>
    /// <param name="msg">连接结果</param>
    public void LoginSeverAccount(string msg)
    {
        if (msg == "success")
        {
            // 定时心跳
            if (!ManagerScript.Instance.IsInvoking("Heartbeat"))
            {
                ManagerScript.Instance.InvokeRepeating("Heartbeat", 5f, 5f);
            }

            ManagerScript.Instance.StartCoroutine(ManagerScript.Instance.m_ClientNetwork.Recv()); // 在当前游戏对象开启协程


            //-----------------------协议----------------//
            CTS_Login msg_cts_login = new CTS_Login();

            msg_cts_login.channel = "official"; //渠道名字
            // The stored account becomes channel_uid; it is null if SetAccountPassword was never
            // called.
            msg_cts_login.channel_uid = m_Account; //唯一标识符
            msg_cts_login.ticket = 0;
            msg_cts_login.uid = 0;//玩家ID
            msg_cts_login.version = CurrentBundleVersion.bundle;
            msg_cts_login.password = m_Password;

            // 发送登陆
            ManagerScript.Instance.m_ClientNetwork.Send(msg_cts_login, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_Login_Request, false);
            //-------------------------------------------//
        }
    }
}
